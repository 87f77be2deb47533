/*
 * Examining this item queues display strings 2621, 2622 and 2623, in order.
 */
using UnityEngine;

public class OmenInventoryScript : GeneralInventoryScript 
{	
	public override void Examine()		
	{
		QueueDisplayStringWithNumber(2621);
		QueueDisplayStringWithNumber(2622);
		QueueDisplayStringWithNumber(2623);
	}
}
