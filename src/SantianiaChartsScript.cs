/*
 * Examining turns Nelly and shows one line; interacting walks her to a fixed point, turns her
 * up-left and shows another line.
 */
using UnityEngine;

public class SantianiaChartsScript : ObjectInteractive {
	public override void Examine( RaycastHit hit, PositionAndNameEventArgs posAName ) {
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber( 3488 );
	}
	
	public override void Interact( RaycastHit hit, PositionAndNameEventArgs posAName ) {
		MoveNellyToPosition(new Vector3( -6.12f, -2.7f, 22 ), true );
		QueueAnimationForProtagonist("LeftUpward");
		QueueDisplayStringWithNumber( 3489 );
	}
}
