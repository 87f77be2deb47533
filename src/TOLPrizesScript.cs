/*
 * Prizes hotspot with two fixed text replies: one line when examined, another when interacted
 * with.
 */
using UnityEngine;

public class TOLPrizesScript : ObjectInteractive
{
	public override void Examine (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(4045);
	}
	
	public override void Interact (RaycastHit hit, PositionAndNameEventArgs posAName) {
		QueueDisplayStringWithNumber(4046);
	}
}
