/*
 * Examining the poster turns Nelly toward it and queues one line.
 */
using UnityEngine;

public class HeartlessPosterScript : ObjectInteractive {
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(4944);
	}
}
