/*
 * Examining the orange shows fixed lines plus one extra line only the first time; interacting is
 * refused once monoFear is set, and otherwise walks over and talks.
 */
using UnityEngine;

public class COHNaranjaScript : ObjectInteractive {

	public override void Examine( RaycastHit hit, PositionAndNameEventArgs posAName )
	{
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(3066);
		QueueAnimationForProtagonist("Downward");
		QueueDisplayStringWithNumber(3068);
		// The flag is set through the queue, so it takes effect only when that queued step runs.
		if(!GetFlag("seenNaranjaBefore")) {
			QueueDisplayStringWithNumber(3069);
			QueueSetFlag("seenNaranjaBefore", true);
		}
	}

	public override void Interact( RaycastHit hit, PositionAndNameEventArgs posAName ) {
		if(!GetFlag("monoFear")) {
			MoveNellyToPosition(new Vector3(-1.32275f, -4.929713f, 21.5f), true);
			NellyLookingDirectionTowardsThisObject();
			if(!GetFlag("citricCreep")) {
				QueueDisplayStringWithNumber(3070);
				QueueSetFlag("citricCreep", true);
			}
			QueueDisplayStringWithNumber(3071);
			QueueDisplayStringWithNumber(3072);
		} else {
			QueueDisplayStringWithNumber(4043);
		}
	}
}
