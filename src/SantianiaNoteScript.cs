/*
 * Examining turns Nelly toward the note and shows one line; interacting shows another line without
 * turning or moving her.
 */
using UnityEngine;

public class SantianiaNoteScript : ObjectInteractive {
	public override void Examine( RaycastHit hit, PositionAndNameEventArgs posAName ) {
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber( 3499 );
	}
	
	public override void Interact( RaycastHit hit, PositionAndNameEventArgs posAName ) {
		QueueDisplayStringWithNumber( 3500 );
	}
}
