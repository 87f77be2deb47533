/*
 * Examining turns Nelly toward the board and shows two lines; interacting shows two other lines
 * without turning her.
 */
using UnityEngine;

public class ShantyTownABoardScript : ObjectInteractive {
	public override void Examine( RaycastHit hit, PositionAndNameEventArgs posAName ) {
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber( 3655 );
		QueueDisplayStringWithNumber( 3656 );
	}
	
	public override void Interact( RaycastHit hit, PositionAndNameEventArgs posAName ) {
		QueueDisplayStringWithNumber( 3657 );
		QueueDisplayStringWithNumber( 3658 );
	}
}
