/*
 * Examining turns Nelly toward the wheel and shows one line; interacting turns her as well and
 * shows two more lines.
 */
using UnityEngine;

public class SantianiaWheelScript : ObjectInteractive {
	public override void Examine( RaycastHit hit, PositionAndNameEventArgs posAName ) {
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber( 3490 );
	}
	
	public override void Interact( RaycastHit hit, PositionAndNameEventArgs posAName ) {
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber( 3491 );
		QueueDisplayStringWithNumber( 3492 );
	}
}
