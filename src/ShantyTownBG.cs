/*
 * Background controller for Shanty Town. Start sets the room up from saved flags and the
 * "previousRoom" setting, and RoomLoad finishes it using two fields Start leaves behind. On a
 * first visit Start pans the camera and sets callSeb, so RoomLoad queues Sebastian's appearance.
 * On later visits Start beams Nelly and the camera to an arrival point chosen by the previous room
 * and queues that appearance itself. After room 21, moveOut makes RoomLoad walk Nelly away from
 * the arrival spot.
 */
using UnityEngine;

public class ShantyTownBG : BackgroundClassInteractive {
	bool moveOut = false;
	MoveObject theNellyMover;
	bool callSeb = false;
	private void Start() {
		// Sebastian's starting pose is set at once, before any queued appearance plays.
		DoAnimationForObject( "MAlt1", "Sebastian" );
		if ( GetFlag("knowsCopse") ){
			MakeVisible("Path");
			
			ActivateWalkwayGroup("HiddenPath");
		}
		
		// The flag is set at once, not through the queue, so the camera pan is only set up on the
		// first entry.
		if (!GetFlag("beenShantyTown") ){
			SetFlag( "beenShantyTown", true );
			
			QueueMoveCamera(new Vector3( -6.941703f, -3.200958f, 2f ), 5f );
			
			callSeb = true;
		} else {
			int previousRoom = theAppInfos.GetSetting( "previousRoom" );
			// Order matters: 17 only beams the camera, and the range test leaves out 29. For
			// example 25 arrives at x 10.69, while 29 matches nothing later and takes the final
			// else branch.
			if (previousRoom == 17 )
				theCalls.BeamCamera(new Vector3( -6.437351f, -2.7649002f, 2f ) );
				else if ( previousRoom >= 22 && previousRoom != 29 ){ // Chinatown and other Chinatown
				theCalls.BlockTouchEvents();
				
				BeamAndResetNellyToPositionWithSize(new Vector3(10.69f, -6f, 21.99f ), 0.3f );
				theCalls.BeamCamera(new Vector3(10.69f, -6f, 2f ) );
				
				
				QueueAnimationWithNameForObjectName( "ModifiedAppear", "Sebastian" );
				QueueWait( 0.1f );
				QueueAnimationWithNameForObjectName( "RightDownward", "Sebastian" );
				
				QueueUnblockTouchEvent();
			} else if ( previousRoom == 21 ){
				theCalls.BlockTouchEvents();
				
				BeamAndResetNellyToPositionWithSize(new Vector3( -2.99f, -5.54f, 21.99f ), 0.45f );
				theCalls.BeamCamera(new Vector3( -2.99f, -5.54f, 2f ) );
				
				
				QueueAnimationWithNameForObjectName( "ModifiedAppear", "Sebastian" );
				QueueWait( 0.1f );
				QueueAnimationWithNameForObjectName( "RightDownward", "Sebastian" );
				
				QueueUnblockTouchEvent();
				
				// moveOut is read only by RoomLoad, which queues the walk after this arrival.
				moveOut = true;
			} else if ( previousRoom == 18 || previousRoom == 19 ){
				theCalls.BlockTouchEvents();
				
				BeamAndResetNellyToPositionWithSize(new Vector3( -1.6f, -7.2f, 22f ), 0.54f );
				theCalls.BeamCamera(new Vector3( -1.6f, -7.2f, 2f ) );
				
				
				QueueAnimationWithNameForObjectName( "ModifiedAppear", "Sebastian" );
				QueueWait( 0.1f );
				QueueAnimationWithNameForObjectName( "RightDownward", "Sebastian" );
				
				QueueUnblockTouchEvent();
			} else if (previousRoom == 20 ){
				theCalls.BlockTouchEvents();
				
				BeamAndResetNellyToPositionWithSize(new Vector3( -6.7f, -7f, 22f ), 0.45f );
				theCalls.BeamCamera(new Vector3( -6.71f, -6.99f, 2f ) );
				
				
				QueueAnimationWithNameForObjectName( "ModifiedAppear", "Sebastian" );
				QueueWait( 0.1f );
				QueueAnimationWithNameForObjectName( "RightDownward", "Sebastian" );
				
				QueueUnblockTouchEvent();
			} else if ( previousRoom == 11 ){
				theCalls.BlockTouchEvents();
				
				theCalls.BeamCamera(new Vector3( -11.55f, -5.5f, 2f ) );
				
				QueueAnimationWithNameForObjectName( "ModifiedAppear", "Sebastian" );
				QueueWait( 0.1f );
				QueueAnimationWithNameForObjectName( "RightDownward", "Sebastian" );
				
				QueueUnblockTouchEvent();
			} else if ( previousRoom == 0 && GetFlag( "InTreehouse" ) ){ // Treehouse
				theCalls.BlockTouchEvents();
				
				MakeVisible("Exit Back");
				MakeVisible("Exit Back 2");
				
				BeamAndResetNellyToPositionWithSize(new Vector3( 5.46f, -1.58f, 21.9f), 0.4f );
				
				
				theCalls.BeamCamera(new Vector3( 5.46f, -1.58f, 2f ) );
				
				
				QueueAnimationWithNameForObjectName( "ModifiedAppear", "Sebastian" );
				QueueWait( 0.1f );
				QueueAnimationWithNameForObjectName( "RightDownward", "Sebastian" );
				
				QueueWait( 1f );
				
				QueueAnimationWithNameForObjectName( "LeftDownward", "Sebastian" );
				
				QueueWait( 0.5f );
				
				QueueAnimationWithNameForObjectName( "SecondModifiedInteract", "Sebastian" );
				
				QueueUnblockTouchEvent();
			} else {
				theCalls.BlockTouchEvents();
				
				
				QueueAnimationWithNameForObjectName( "ModifiedAppear", "Sebastian" );
				QueueWait( 0.1f );
				QueueAnimationWithNameForObjectName( "RightDownward", "Sebastian" );
				
				QueueUnblockTouchEvent();
			}
			
			// Any arrival from a nonzero room clears "InTreehouse", so the flag only survives
			// arrivals where previousRoom is 0.
			if ( previousRoom != 0 )
				SetFlag( "InTreehouse", false );
		}
		
		
		if ( GetFlag( "ropeLadder" ) ){
			theCalls.DoAnimationForObject( "ModifiedInteract", "Ropeladder" );
			
			// The rope ladder opens the "Path" exit to level 21, the same room that sets moveOut
			// on the way back.
			ActivateExitToLevel( "Path", 21 );
		}
		
		// The magazine stays visible only while "wantsMagazine" is set and "collectedDelivery" is
		// not; the delivery script sets the latter.
		if ( !GetFlag("wantsMagazine") || GetFlag( "collectedDelivery" ) ){
			MakeInvisible( "Magazine", true );
		}
		
		if ( GetFlag( "gotShellPhones" ) ){
			MakeInvisible( "Conch 2", true );
		}
	}
	
	private void CallSebastian(){
		QueueAnimationWithNameForObjectName( "ModifiedAppear", "Sebastian" );
		QueueWait( 0.1f );
		QueueAnimationWithNameForObjectName( "RightDownward", "Sebastian" );
	}
	
	public override void RoomLoad() {
		// Both fields were set by Start before this runs, so RoomLoad only adds queued steps on
		// top of what Start arranged.
		if (moveOut) {
			MoveNellyToPosition(new Vector3( -5.112237f, -7.018929f, 21.99f ) );
		}
		
		if ( callSeb ) {
			QueueAnimationWithNameForObjectName( "ModifiedAppear", "Sebastian" );
			QueueWait( 0.1f );
			QueueAnimationWithNameForObjectName( "RightDownward", "Sebastian" );
		}
	}
	/// <summary>
	/// The reminder flag is recorded before the tutorial is shown.
	/// </summary>
	public void ShowTut (){
		SetFlag("tutRemindSebShowed",true);
		TutorialManager.ShowTutorial("RememberSebastianHelp");
	}
}
