/*
 * Examining turns Nelly toward the object named "Trees" and shows one line; interacting shows a
 * different line without turning her.
 */
using UnityEngine;

public class RQTreesScript : ObjectInteractive {
	public override void Examine( RaycastHit hit, PositionAndNameEventArgs posAName ) {
		NellyLookingDirectionTowardsObject("Trees");
		QueueDisplayStringWithNumber( 3162 );
	}
	
	public override void Interact( RaycastHit hit, PositionAndNameEventArgs posAName ) {
		QueueDisplayStringWithNumber( 3163 );
	}
}
