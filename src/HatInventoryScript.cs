/*
 * Examining this item queues the single display string 2525.
 */
using UnityEngine;

public class HatInventoryScript : GeneralInventoryScript 
{		
	public override void Examine()		
	{
		QueueDisplayStringWithNumber(2525);
	}
}
