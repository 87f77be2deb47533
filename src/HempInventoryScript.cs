/*
 * Examining this item queues display strings 2563 and then 2564.
 */
using UnityEngine;

public class HempInventoryScript : GeneralInventoryScript 
{		
	public override void Examine()		
	{
		QueueDisplayStringWithNumber(2563);		QueueDisplayStringWithNumber(2564);
	}
}
