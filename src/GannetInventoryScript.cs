/*
 * Examining this item queues display strings 2526 and then 2527.
 */
using UnityEngine;

public class GannetInventoryScript : GeneralInventoryScript 
{		
	public override void Examine()		
	{
		QueueDisplayStringWithNumber(2526);		QueueDisplayStringWithNumber(2527);
	}
}
