/*
 * Chute hotspot with fixed text replies. Interacting only turns the protagonist downward and shows
 * a line, with no walk.
 */
using UnityEngine;

public class TOLChuteScript : ObjectInteractive
{
	public override void Examine (RaycastHit hit, PositionAndNameEventArgs posAName) 
	{
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(4946);
	}

	public override void Interact (RaycastHit hit, PositionAndNameEventArgs posAName) 
	{
		QueueAnimationForProtagonist("Downward");
		QueueDisplayStringWithNumber(4947);
	}
}
