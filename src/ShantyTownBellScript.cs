/*
 * Examining turns Nelly toward the bell and shows one line; interacting shows two other lines
 * without turning her.
 */
using UnityEngine;

public class ShantyTownBellScript : ObjectInteractive {
	public override void Examine( RaycastHit hit, PositionAndNameEventArgs posAName ) {
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber( 3686 );
	}
	
	public override void Interact( RaycastHit hit, PositionAndNameEventArgs posAName ) {
		QueueDisplayStringWithNumber( 3687 );
		QueueDisplayStringWithNumber( 3688 );
	}
}
