/*
 * Examining this item queues the single display string 2608.
 */
using UnityEngine;

public class GongInventoryScript : GeneralInventoryScript 
{	
	public override void Examine()		
	{
		QueueDisplayStringWithNumber(2608);
	}
}
