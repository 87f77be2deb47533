/*
 * Tar bucket hotspot. Examining and plain interaction only queue text lines, and using an item
 * branches on the item's exact name. The "Horseshoe" path walks Nelly over, crouches and renames
 * that inventory entry to "Tarry Horseshoe", so the next use of the same item takes the middle
 * branch.
 */
using UnityEngine;

public class RQTarBucket : ObjectInteractive {
	public override void Examine( RaycastHit hit, PositionAndNameEventArgs posAName ) {
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber( 3200 );
		QueueDisplayStringWithNumber( 3201 );
	}
	
	public override void Interact( RaycastHit hit, PositionAndNameEventArgs posAName ) {
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber( 3202 );
	}
	
	public override void InteractInventory( RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory ) {
		// string.Equals is ordinal and case-sensitive, so any other spelling or casing falls
		// through to the last branch.
		if ( activeInventory.Equals("Horseshoe") ){
			MoveNellyToPosition(new Vector3( -1.73f, -3.45f, 21.99f ), true );
			// Touch input stays blocked from here until the queued unblock at the end, so the
			// player cannot start another action during the crouch and rename.
			QueueBlockTouchEvent();
			QueueAnimationForProtagonist( "Left" );
			QueueCrouchAnimation();
			
			QueueDisplayStringWithNumber( 3233 );
			
			ResetActiveItemInInventory();
			
			ChangeNameOfObjectInInventory( "Horseshoe", "Tarry Horseshoe" );
			
			QueueUnblockTouchEvent();
		} else if ( activeInventory.Equals("Tarry Horseshoe") ){
			QueueDisplayStringWithNumber( 3234 );
		} else {
			QueueDisplayStringWithNumber( 3235 );
		}
	}
}
