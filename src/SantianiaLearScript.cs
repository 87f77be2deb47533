/*
 * Lear hotspot whose text depends on the "learCrazy" flag, which SanitaniaBG sets and clears.
 * Interact walks Nelly over, adds one line only while that flag is set, and then opens the
 * "dLear_root" dialogue.
 */
using UnityEngine;
using System;

public class SantianiaLearScript : ObjectInteractive {
	public override void Examine( RaycastHit hit, PositionAndNameEventArgs posAName ) {
		NellyLookingDirectionTowardsThisObject();
		if ( GetFlag( "learCrazy" ) ) {
			QueueDisplayStringWithNumber( 2875 );
		} else {
			QueueDisplayStringWithNumber( 2876 );
		}
	}
	
	public override void Interact( RaycastHit hit, PositionAndNameEventArgs posAName ) {
		MoveNellyToPosition(new Vector3( -1.39f, -5.02f, 21.9f ), true );
		QueueBlockTouchEvent();
		QueueAnimationForProtagonist("LeftUpward");
		
		if ( GetFlag( "learCrazy" ) ) {
			QueueDisplayStringWithNumber( 2877 );
		}
		
		// The unblock is queued before the dialogue, so touch input is back on when the dialogue
		// starts.
		QueueUnblockTouchEvent();
		
		QueueDoDialogue( "dLear_root" );
	}
	
	public override void InteractSebastian( RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory ) {
		QueueDisplayStringWithNumber( 4686 );
		QueueDisplayStringWithNumber( 4687 );
	}
	
	public override void InteractInventory( RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory ) {
		// Any item whose name contains "frame open" in any casing matches, for example "Frame
		// Open"; IndexOf returns -1 when it is absent, and every other item goes to the base
		// class.
		if ( activeInventory.IndexOf( "frame open", StringComparison.OrdinalIgnoreCase ) >= 0 ) {
			MoveNellyToPosition(new Vector3( -1.39f, -5.02f, 21.9f ), true );
			QueueAnimationForProtagonist("LeftUpward");
			
			QueueDisplayStringWithNumber( 4834 );
			QueueDisplayStringWithNumber( 4835 );
			QueueDisplayStringWithNumber( 4836 );
			QueueDisplayStringWithNumber( 4837 );
		} else {
			base.InteractInventory(hit, posAName, activeInventory);
		}
	}
}
