/*
 * Examining this item queues display strings 2618 and then 2619.
 */
using UnityEngine;

public class GripInventoryScript : GeneralInventoryScript 
{	
	public override void Examine()		
	{
		QueueDisplayStringWithNumber(2618);		QueueDisplayStringWithNumber(2619);
	}
}
