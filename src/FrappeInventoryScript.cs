/*
 * Examining this item queues display strings 2565 and then 2566.
 */
using UnityEngine;

public class FrappeInventoryScript : GeneralInventoryScript 
{		
	public override void Examine()		
	{
		QueueDisplayStringWithNumber(2565);		QueueDisplayStringWithNumber(2566);	
	}
}
