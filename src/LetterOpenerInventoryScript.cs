/*
 * Examining this item queues the single display string 2499.
 */
using UnityEngine;

public class LetterOpenerInventoryScript : GeneralInventoryScript 
{		
	public override void Examine()		
	{
		QueueDisplayStringWithNumber(2499);
	}
}
