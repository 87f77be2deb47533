/*
 * Turns Nelly toward the stand and shows one examine line.
 */
using UnityEngine;

public class GroatChambersStand : ObjectInteractive 
{
	

	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(4499);
	}
}
