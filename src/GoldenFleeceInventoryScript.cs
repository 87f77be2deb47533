/*
 * Examining this item queues the single display string 2518.
 */
using UnityEngine;

public class GoldenFleeceInventoryScript : GeneralInventoryScript 
{	
	public override void Examine()		
	{
		QueueDisplayStringWithNumber(2518);
	}
}
