/*
 * Examining this item queues the single display string 2509.
 */
using UnityEngine;

public class HorseshoeInventoryScript : GeneralInventoryScript 
{	
	public override void Examine()		
	{
		QueueDisplayStringWithNumber(2509);
	}
}
