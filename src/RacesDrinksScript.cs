/*
 * Examining the drinks turns the character toward them and shows one line; interacting shows
 * another line without turning.
 */
using UnityEngine;

public class RacesDrinksScript : ObjectInteractive 
{
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
        NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(3303);
	}
	
	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		QueueDisplayStringWithNumber(3304);
	}
}
