/*
 * Examining the speakers turns the character toward them and shows one line.
 */
using UnityEngine;

public class RacesSpeakerScript : ObjectInteractive 
{
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
        NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(3314);
	}
}
