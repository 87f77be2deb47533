/*
 * Gives the pole a one-string examine with Nelly facing it, and a different one-string interact.
 */
using UnityEngine;

public class VogelBeachPoleScript : ObjectInteractive 
{
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName) 
	{
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(3375);
	}
	
	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		QueueDisplayStringWithNumber(3374);
	}
}
