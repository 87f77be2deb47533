/*
 * Examining the shirt queues two numbered text strings in order.
 */
using UnityEngine; //Unity
using System; //C#

public class ShirtInventoryScript : GeneralInventoryScript {
	public override void Examine() {
		QueueDisplayStringWithNumber(2519);
		QueueDisplayStringWithNumber(2520);
	}
}
