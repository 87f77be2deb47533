/*
 * Examining this inventory item queues numbered display string 2609.
 */
using UnityEngine;

public class AmputationInventoryScript : GeneralInventoryScript {

	override public void Examine(){
		QueueDisplayStringWithNumber(2609);
	}
}
