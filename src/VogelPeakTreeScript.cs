/*
 * Examining the tree makes Nelly face it and shows a line; using it shows another line without
 * turning her.
 */
using UnityEngine;

public class VogelPeakTreeScript : ObjectInteractive 
{
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(3394);
	}

	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		QueueDisplayStringWithNumber(3395);
	}
}
