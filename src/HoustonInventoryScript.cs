/*
 * Examining this item queues the single display string 2513.
 */
using UnityEngine;

public class HoustonInventoryScript : GeneralInventoryScript 
{	
	public override void Examine()
	{
		QueueDisplayStringWithNumber(2513);
	}
}
