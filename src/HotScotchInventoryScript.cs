/*
 * Examining this item queues display strings 2514 and then 2515.
 */
using UnityEngine;

public class HotScotchInventoryScript : GeneralInventoryScript 
{		
	public override void Examine()		
	{
		QueueDisplayStringWithNumber(2514);
		QueueDisplayStringWithNumber(2515);
	}
}
