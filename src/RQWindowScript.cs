/*
 * Window hotspot that leads into the cabin over a plank bridge. Using "Plank" lays the bridge,
 * sets "plankOnRoof" and activates the "WalkwayRoof" walkway group. Once that flag is set,
 * Interact walks Nelly onto the roof and queues FallInCabin, which plays the fall and loads level
 * 3.
 */
using UnityEngine;

public class RQWindowScript : ObjectInteractive {
	public override void Examine( RaycastHit hit, PositionAndNameEventArgs posAName ) {
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber( 3184 );
		QueueDisplayStringWithNumber( 3185 );
	}
	
	public override void Interact( RaycastHit hit, PositionAndNameEventArgs posAName ) {
		bool hasFramifiedRQ = true;
		
		if ( hasFramifiedRQ && GetFlag("plankOnRoof") ) {
			QueueBlockTouchEvent();
			
			// Pending path and animations are cleared before the walk is queued, so earlier queued
			// moves do not run ahead of this sequence.
			theCalls.ClearPathAndAnimations();
			
			QueueDisplayStringWithNumber( 3195 );
			
			MoveNellyToPosition(new Vector3( -5.42f, 2.08f, 21.99f ));
			
			QueueBlockTouchEvent();
			QueueAnimationForProtagonist( "Right" );
			// FallInCabin is passed by name as a string, so renaming that method breaks this call
			// without a compile error.
			QueueInvokeInThisObject( "FallInCabin" );
		} else {
			QueueDisplayStringWithNumber( 3186 );
		}
	}
	
	public void FallInCabin(){
		MoveNellyToExactPosition(new Vector3( -2.33f, 3.088f, 21.99f ) );
		QueueBlockTouchEvent();
		QueueAnimationForProtagonist( "Downward" );
		
		QueueDisplayStringWithNumber( 3230 );
		QueueDisplayStringWithNumber( 3231 );
		
		QueueMakeVisibleByName( "rq_wb_roof" );
		
		QueueAnimationForProtagonist( "SMAlt2" );
		
		QueueDisplayStringWithNumber( 3232 );
		
		QueueWait( 0.1f );
		
		QueueDoSoundEffect( "fall_cabin" );
		
		QueueWait( 0.5f );
		
		// The level load is queued last, after the 0.1 s and 0.5 s waits around the fall sound, so
		// the sound starts before the room changes.
		QueueLevelLoad( 3 );
	}
	
	public override void InteractInventory( RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory ) {
		if ( activeInventory.Equals("Plank") && !GetFlag("beenInCabin") ) {
			// When the plank is held, the cabin is not yet visited and the plank already lies on
			// the roof, this block is skipped and nothing is queued.
			if (!GetFlag("plankOnRoof") ){
				MoveNellyToPosition(new Vector3( -5.42f, 2.08f, 21.99f ), true );
				QueueBlockTouchEvent();
				QueueAnimationForProtagonist( "Right" );
				QueueWait( 0.2f );
				QueueDisplayStringWithNumber( 3196 );
				QueueHalflongCrouchAnimation();
				QMakeVisibleByName( "PlankBridge" );
				QAnimForObjectName( "Interact", "PlankBridge" );
				// The flag goes through the queue, so Interact only sees it once the queue has
				// reached this step.
				QueueSetFlag("plankOnRoof", true );
				
				theCalls.ResetActiveItemInInventory();
				theCalls.QueueRemoveFromInventory( "Plank" );
				
				ActivateWalkwayGroup( "WalkwayRoof" );
				
				QueueWait( 1f );
				QueueUnblockTouchEvent();
			}
		} else if ( activeInventory.Equals("Plank") ){
			QueueDisplayStringWithNumber( 3198 );
		} else {
			QueueDisplayStringWithNumber( 3199 );
		}
	}
}
