/*
 * Delivery hotspot. Interact collects it and sets "collectedDelivery", which ShantyTownBG.Start
 * reads to hide the magazine. Using "Sticker" also collects it, then invokes DoUse by name after 2
 * s. DoUse marks "magazineDoctored", removes the sticker and renames "Magazine" to "Doctored
 * Magazine".
 */
using UnityEngine;

public class ShantyTownDeliveryScript : ObjectInteractive {
	public override void Examine( RaycastHit hit, PositionAndNameEventArgs posAName ) {
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber( 3706 );
	}
	
	public override void Interact( RaycastHit hit, PositionAndNameEventArgs posAName ) {
		MoveNellyToPosition(new Vector3( -10.79f, -7.79f, 21.99f ), true );
		QueueBlockTouchEvent();
		QueueAnimationForProtagonist("LeftDownward");
		
		QueueDisplayStringWithNumber( 3707 );
		QueueDisplayStringWithNumber( 3708 );
		
		// The object is collected between the two groups of lines, and the flag is queued right
		// after it.
		CollectToInventory();
		
		QueueSetFlag( "collectedDelivery", true );
		QueueWait( 1f );
		
		QueueDisplayStringWithNumber( 3709 );
		QueueUnblockTouchEvent();
	}
	
	public override void InteractInventory( RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory ) {
		if ( activeInventory.Equals("Sticker") ){
			MoveNellyToPosition(new Vector3( -10.79f, -7.79f, 21.99f ), true );
			QueueBlockTouchEvent();
			CollectToInventory();
			
			QueueWait( 2f );
			QueueInvokeInThisObject( "DoUse" );
		} else {
			QueueDisplayStringWithNumber( 2537 );
		}
	}
	
	public void DoUse(){
		// Because the flag is set at once, the sticker removal, the rename and the unblock happen
		// only on the first call.
		if (!GetFlag("magazineDoctored") ){
			SetFlag( "magazineDoctored", true );
			
			theCalls.QueueRemoveFromInventory("Sticker");
			theCalls.ChangeNameOfObjectInInventory("Magazine", "Doctored Magazine" );
			QueueUnblockTouchEvent();
		}
	}
}
