/*
 * Examining this item queues the single display string 2528.
 */
using UnityEngine;

public class LeverInventoryScript : GeneralInventoryScript 
{		
	public override void Examine()		
	{
		QueueDisplayStringWithNumber(2528);
	}
}
