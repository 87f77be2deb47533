/*
 * Interact walks Nelly to the wardrobe and opens it by showing "WardrobeDoor" with the opening
 * sound. After a 1.5 s wait it shows a line, then hides the door again with the closing sound, and
 * touch stays blocked throughout.
 */
using UnityEngine;

public class SantianiaWardrobeScript : ObjectInteractive {
	public override void Examine( RaycastHit hit, PositionAndNameEventArgs posAName ) {
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber( 3496 );
	}
	
	public override void Interact( RaycastHit hit, PositionAndNameEventArgs posAName ) {
		MoveNellyToPosition(new Vector3( 6.56f, -5.04f, 21.5f ), true );
		QueueBlockTouchEvent();
		QueueAnimationForProtagonist("LeftUpward");
		
		QueueWait( 0.5f );
		
		QueueHalflongInteractAnimation();
		
		QueueMakeVisibleByName("WardrobeDoor");
		
		QueueDoSoundEffect( "wardrobe_open" );
		
		QueueWait( 1.5f );
		
		QueueDisplayStringWithNumber( 3497 );
		
		QueueWait( 0.5f );
		
		QueueHalflongInteractAnimation();
		
		QueueMakeInvisibleByName("WardrobeDoor");
		
		QueueDoSoundEffect( "wardrobe_close" );
		
		QueueUnblockTouchEvent();
	}
}
