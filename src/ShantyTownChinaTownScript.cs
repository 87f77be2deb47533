/*
 * Examining turns Nelly toward the clicked point; interacting walks her to the edge of the room
 * and queues loading level 22.
 */
using UnityEngine;

public class ShantyTownChinaTownScript : ObjectInteractive {
	public override void Examine( RaycastHit hit, PositionAndNameEventArgs posAName ) {
		// Nelly turns toward where the ray hit, with z set to 21.9, rather than toward the
		// object's own position.
		NellyLookingDirection(new Vector3( hit.point.x, hit.point.y, 21.9f ) );
		
		QueueDisplayStringWithNumber( 3681 );
	}
	
	public override void Interact( RaycastHit hit, PositionAndNameEventArgs posAName ) {
		MoveNellyToPosition(new Vector3( 10.69f, -6f, 21.9f ), true );
		QueueLevelLoad( 22 );
	}
}
