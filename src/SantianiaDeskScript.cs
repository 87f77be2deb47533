/*
 * Roll-top desk hotspot. The first Interact, while "deskPlundered" is unset, opens the desk, shows
 * and then hides the picture frame, and adds "Frame Wrapped" to the inventory without a notice. It
 * sets "SanDeskOpen", which SanitaniaBG.Start reads. Later interactions only open and close the
 * desk and show a fixed line.
 */
using UnityEngine;

public class SantianiaDeskScript : ObjectInteractive {
	public override void Examine( RaycastHit hit, PositionAndNameEventArgs posAName ) {
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber( 3493 );
	}
	
	public override void Interact( RaycastHit hit, PositionAndNameEventArgs posAName ) {
		if (!GetFlag("deskPlundered") ){
			MoveNellyToPosition(new Vector3( -1.536f, -2.522608f, 21.8853f ), true );
			QueueBlockTouchEvent();
			QueueAnimationForProtagonist("RightUpward");
			QueueAnimationForProtagonist("Interact" );
			QueueWait( 0.2f );
			QueueDoSoundEffect( "roll_top_desk", "Desk" );
			QueueWait( 0.1f );
			QueueMakeOnlyInvisibleByName( "Desk" );
			QueueMakeVisibleByName( "PictureFrameImage" );
			
			QueueWait( 1f );
			QueueDisplayStringWithNumber( 3494 );
			QueueWait( 1f );
			QueueDisplayStringWithNumber( 3495 );
			
			QueueHalflongInteractAnimation();
			
			// "SanDeskOpen" is set before the frame is collected, and "deskPlundered" only after
			// the 1 s wait further down. Both are queued, so both take effect as the queue reaches
			// them.
			QueueSetFlag( "SanDeskOpen", true );
			
			QueueMakeInvisibleByName( "PictureFrameImage" );
			theCalls.QueueCollectToInventoryDontNotify("Frame Wrapped");
			
			QueueWait( 1f );
			
			QueueSetFlag( "deskPlundered", true );
			
			QueueUnblockTouchEvent();
			
			// The overlay is queued after the unblock, so it appears once touch input is back on.
			QueueShowOverlay( "FlickerbyFrameWrappedOverlay" );
		} else {
			MoveNellyToPosition(new Vector3( -1.536f, -2.522608f, 21.8853f ), true );
			QueueBlockTouchEvent();
			QueueAnimationForProtagonist("RightUpward");
			QueueAnimationForProtagonist("Interact" );
			QueueWait( 0.2f );
			QueueDoSoundEffect( "roll_top_desk", "Desk" );
			QueueWait( 0.1f );
			QueueMakeOnlyInvisibleByName( "Desk" );
			
			QueueWait( 1.5f );
			
			QueueHalflongInteractAnimation();
			// The same sound plays again and MakeOnlyVisibleByName reverses the earlier
			// MakeOnlyInvisibleByName, so the desk returns to how it was before this interaction.
			QueueDoSoundEffect( "roll_top_desk", "Desk" );
			QueueWait( 0.1f );
			QueueMakeOnlyVisibleByName( "Desk" );
			
			QueueWait( 0.2f );
			
			QueueAnimationForProtagonist("Downward" );
			
			
			QueueWait( 0.2f );
		
			QueueDisplayStringWithNumber( 3272 );
			
			QueueUnblockTouchEvent();
		}
	}
}
