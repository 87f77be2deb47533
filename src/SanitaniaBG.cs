/*
 * Background controller for the Sanitania room, with two entry modes chosen by the "cutscene"
 * setting. At 7, Start stages the scene and RoomLoad runs BeforeMovie, which ends by invoking
 * PlayCine5 to show the "journey" video. AfterMovie then queues the aftermath and hands over to
 * AfterClockwipe, which rearranges the room and loads level 29. Otherwise Start marks Lear crazy
 * on the first visit and RoomLoad walks Nelly in.
 */
using UnityEngine;

public class SanitaniaBG : BackgroundClassInteractive {
	private bool afterMovieActive;
	private void Start() {
		// "SanDeskOpen" is set by the desk script, so the desk's opened state comes back when the
		// room is entered again.
		if ( GetFlag("SanDeskOpen") ){
			MakeOnlyVisible( "Desk" );
		}
		
		if (GetValueForSetting("cutscene") == 7 ){
			NCGUI.SetPullTabsActiveState(false);
			// Clearing "learCrazy" here makes the check at the end of Start put Lear into the idle
			// animation for the cutscene.
			SetFlag("learCrazy", false);
			
			MakeVisible("Desk");
			
			BeamAndResetNellyToPositionWithSize(new Vector3(-2f, -5f, 21.99f), 0.75f);
			DoAnimationForObject("Downward", "Nelly");
			DoAnimationForObject("MAlt1", "Sebastian");
			
			DoAnimationForObject("ModifiedIdle", "Launch Anim");
			
			MakeVisible("Detector");
			MakeVisible("Rackham");
			
			GameObject learParent = theCalls.GameObjectFind("Lear Parent");
			// GameObjectFind can return null, so each lookup is guarded and a missing object only
			// skips its repositioning.
			if ( learParent !=  null ){
				learParent.transform.position = new Vector3(-3.89f, -2.64f, 0f);
			}
			
			GameObject learObj = theCalls.GameObjectFind("Lear");
			if ( learObj !=  null ){
				learObj.GetComponent< Renderer >().sortingLayerName = "BehindNelly";
				
				learObj.transform.localScale = new Vector3(0.83f, 0.83f, 0.83f);
			}
			
			QueueAnimationWithNameForObjectName( "Interact", "Detector" );
			
			// Touch is blocked right away, not through the queue, so input is already off before
			// RoomLoad queues BeforeMovie.
			theCalls.BlockTouchEvents();
		} else {
			// Only a first visit sets "learCrazy". RoomLoad sets "beenSanitania" later, so on
			// re-entry the flag keeps its value, for example false after HealLearNew.
			if ( !GetFlag("beenSanitania"))
				SetFlag("learCrazy", true);
			
			DoAnimationForObject("RightDownward", "Sebastian");
			
		}
		
		// This runs after either branch: Lear idles in "SecondModifiedIdle" whenever the flag is
		// false.
		if (!GetFlag("learCrazy")) {
			Animate("Lear", "SecondModifiedIdle", false);
		}
	}
	
	public override void RoomLoad() {
		// This must match the cutscene test in Start, which has already staged the objects
		// BeforeMovie animates.
		if (GetValueForSetting("cutscene") == 7 ){
			BeforeMovie();
		} else {
			QueueBlockTouchEvent();
			MoveNellyToPosition(new Vector3(3.39f, -5.1f, 21.99f) );
			// "beenSanitania" is written through the queue, so it changes only after the walk-in
			// step is reached.
			if ( !GetFlag("beenSanitania") ){
				QueueSetFlag("beenSanitania", true );
				QueueWait( 0.5f );
				QueueDisplayStringWithNumber( 3454 );
				QueueDisplayStringWithNumber( 3455 );
			}
			QueueUnblockTouchEvent();
		}
	}
	
	public void BeforeMovie(){
		QueueBlockTouchEvent();
		QueueWait(1f);
		QueueDisplayStringWithNumber( 3456 );
		
		QueueAnimationForProtagonist( "LeftUpward" );
		
		QueueAnimationWithNameForObjectName( "Interact", "Lear" );
		
		QueueAnimationWithNameForObjectName( "Interact", "Wheel" );
		
		QueueWait( 1f );
		
		QueueAnimationWithNameForObjectName( "Interact", "Launch Anim" );
		
		QueueWait( 5.5f );
		
		QueueAnimationForProtagonist( "Upward" );
		
		QueueWait( 0.5f );
		
		QueueDisplayStringWithNumber( 3457 );
		
		QueueAnimationWithNameForObjectName( "SecondModifiedInteract", "Rackham" );
		
		QueueWait( 2f );
		
		QueueDisplayStringWithNumber( 3458 );
		
		QueueDisplayStringWithNumber( 3459 );
		QueueDisplayStringWithNumber( 3460 );
		
		QueueAnimationForProtagonist( "Downward" );
		
		QueueDisplayStringWithNumber( 3461 );
		QueueDisplayStringWithNumber( 3462 );
		
		QWait( 1f );
		
		// PlayCine5 is looked up by name once the queue reaches this step, after the last line of
		// text and the 1 s wait.
		QueueInvokeInThisObject( "PlayCine5" );
	}
	
	public void HealLearNew() {
		QueueBlockTouchEvent();
		// Clearing the flag here means a later Start call takes the idle-animation branch for
		// Lear.
		QueueSetFlag( "learCrazy", false );
		QueueDisplayStringWithNumber(824);
		
		QueueWait( 0.2f );
		
		theCalls.QueueWait( 0.7f, null );
		theCalls.QueueAnimationWithNameForObjectName( "Appear", "Lear" );
		
		theCalls.QueueWait( 2f, null );
		theCalls.QueueAnimationWithNameForObjectName( "SecondModifiedIdle", "Lear" );
		
		theCalls.QueueWait( 0.7f, null );
		
		QueueDisplayStringWithNumber(825);
		QueueDisplayStringWithNumber(826);
		
		QueueUnblockTouchEvent();
		QueueDoDialogue( "dLear_root" );
	}
	
	public void DontHealLear() {
		QueueBlockTouchEvent();
		QueueAnimationForProtagonist("Downward");
		QueueWait( 0.1f );
		QueueAnimationForProtagonist("Sigh");
		
		QueueDisplayStringWithNumber(828);
		
		// "learResearch" is set between the two lines of text, before the dialogue reopens.
		QueueSetFlag("learResearch", true );
		
		QueueDisplayStringWithNumber(829);
		QueueDisplayStringWithNumber(830);
		
		QueueWait( 0.2f );
		QueueAnimationForProtagonist("LeftUpward");
		QueueUnblockTouchEvent();
		QueueDoDialogue( "dLear_root" );
	}
	
	public void PlayCine5() {
		// The audio ducked here is restored by UndoDuckToSilence at the start of AfterMovie.
		theCalls.DuckToSilence();
		theGui.ShowVideo("journey");
	}
	
	public override void AfterMovie() {
		theCalls.BlockTouchEvents();
		theCalls.UndoDuckToSilence();
		
		NCGUI.SetPullTabsActiveState(false);
		
		QueueBlockTouchEvent();
		// These Do calls run at once, not through the queue, so the launch animation and Nelly's
		// pose are set before any queued step plays.
		DoAnimationForObject("ModifiedIdle", "Launch Anim");
		DoAnimationForObject("LeftUpward", "Nelly");
		
		
		QueueAnimationWithNameForObjectName( "ModifiedAppear", "Sebastian" );
		QueueAnimationWithNameForObjectName( "RightDownward", "Sebastian" );
		
		
		QWait( 3f );
		QueueAnimationForProtagonist("Left");
		
		QueueDisplayStringWithNumber( 3463 );
		QueueDisplayStringWithNumber( 3464 );
		
		QWait( 0.5f );
		
		QueueDisplayStringWithNumber( 3465 );
		QueueDisplayStringWithNumber( 3466 );
		QueueDisplayStringWithNumber( 3467 );
		QueueDisplayStringWithNumber( 3468 );
		
		QueueAnimationForProtagonist("Downward");
		
		QueueDisplayStringWithNumber( 3469 );
		
		MoveNellyToPosition(new Vector3( 1f, -4.8f, 21f ), false );
		
		QWait( 0.1f );
		
		QueueAnimationForProtagonist("Left");
		
		QueueDisplayStringWithNumber( 3470 );
		
		QueueAnimationForProtagonist("LeftUpward");
		
		QueueDisplayStringWithNumber( 3471 );
		
		QueueAnimationForProtagonist("Upward");
		
		QueueDisplayStringWithNumber( 3472 );
		
		MoveNellyToPosition(new Vector3( 3.87f, -4.77f, 21f ), false );
		
		QWait( 0.1f );
		
		QueueBlockTouchEvent();
		
		QueueAnimationForProtagonist("Downward");
		
		QueueDisplayStringWithNumber( 3473 );
		
		QueueAnimationForProtagonist("RightUpward");
		
		QueueWait( 0.5f );
		
		QueueDisplayStringWithNumber( 3474 );
		
		QueueWait( 0.2f );
		
		QueueAnimationForProtagonist("Downward");
		
		QueueWait( 0.2f );
		
		QueueDisplayStringWithNumber( 3475 );
		
		// The 1.5 s wait covers the 1 s wipe, so AfterClockwipe is only invoked by name after the
		// screen has been fully wiped out.
		QueueClockWipeOut( 1f );
		
		QueueWait( 1.5f );
		
		QueueUnblockTouchEvent();
		
		QueueInvokeInThisObject( "AfterClockwipe" );
	}
	
	public void AfterClockwipe(){
		NCGUI.SetPullTabsActiveState(false);
		
		QueueBlockTouchEvent();
		
		// The beam, visibility changes and Professor placement happen at once, while the screen is
		// still wiped, so the changed scene is revealed by the queued wipe-in.
		BeamNellyToPositionWithSize( new Vector3(1.81f, -4.94f, 21.99f), 0.75f );
		DoAnimationForObject( "RightUpward", "Nelly" );
		
		MakeVisible("WardrobeDoor");
		
		MakeVisible("Professor");
		
		GameObject profObj = theCalls.GameObjectFind("Professor");
		// The find is guarded, so a missing "Professor" object only skips its placement.
		if ( profObj != null ){
			profObj.transform.position = new Vector3(3.7f, -4.41f, 21.99f);
		}
		
		QueueWait( 0.5f );
		
		QueueClockWipeIn( 1f );
		
		QueueWait( 1f );
		
		QueueDisplayStringWithNumber( 3476 );
		QueueDisplayStringWithNumber( 3477 );
		QueueDisplayStringWithNumber( 3478 );
		
		QWait( 0.2f ); 
		
		QueueDisplayStringWithNumber( 3479 );
		QueueDisplayStringWithNumber( 3480 );
		QueueDisplayStringWithNumber( 3481 );
		
		QueueBlockTouchEvent();
		
		QueueDisplayStringWithNumber( 3482 );
		
		QueueAnimationForProtagonist("LeftUpward");
		
		QueueWait( 0.5f );
		
		QueueDisplayStringWithNumber( 3483 );
		
		QueueWait( 0.5f );
		
		QueueAnimationForProtagonist("Downward");
		
		QueueDisplayStringWithNumber( 3484 );
		
		QWait( 0.25f );
		
		QueueBlockTouchEvent();
		QueueAnimationForProtagonist("RightUpward");
		
		QueueDisplayStringWithNumber( 3485 );
		
		QueueDisplayStringWithNumber( 3486 );
		
		QueueAnimationForProtagonist("LeftUpward");
		
		QueueDisplayStringWithNumber( 3487 );
		
		// The last step loads level 29, which ShantyTownBG leaves out of its range check for
		// previous rooms of 22 and above.
		theCalls.QueueLevelLoad( 29, 2f );
	}
}
