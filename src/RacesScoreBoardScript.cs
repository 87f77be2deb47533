/*
 * Examining the score board turns the character toward it and shows one line.
 */
using UnityEngine;

public class RacesScoreBoardScript : ObjectInteractive 
{
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
        NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(3300);
	}
}
