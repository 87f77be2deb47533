/*
 * Examining this item queues display strings 2612 and then 2613.
 */
using UnityEngine;

public class HookInventoryScript : GeneralInventoryScript 
{		
	public override void Examine()		
	{
		QueueDisplayStringWithNumber(2612);		QueueDisplayStringWithNumber(2613);
	}
}
