/*
 * Examining shows one line; interacting walks Nelly to the exit point and queues loading level 9
 * after the walk.
 */
using UnityEngine;

public class SantianiaExitScript : ObjectInteractive {
	public override void Examine( RaycastHit hit, PositionAndNameEventArgs posAName ) {
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber( 3498 );
	}
	
	public override void Interact( RaycastHit hit, PositionAndNameEventArgs posAName ) {
		MoveNellyToPosition(new Vector3( 9.19f, -5.35f, 21 ), true );
		QueueLevelLoad( 9 );
	}
}
