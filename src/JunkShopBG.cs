/*
 * Sets up the junk shop each time it starts, driven by the "changSleeping" flag. On the first
 * entry that flag is set. While it stays true, Nelly is frozen at a fixed spot and an opening
 * exchange is queued; otherwise the door and Sebastian are placed as they are after the
 * conversation. RoomLoad walks Nelly in only when the flag is false. AfterMovie queues the
 * clean-up after the projector film and removes the reel. The flag is cleared by
 * MakeNellyMoveAgain in the Chang script.
 */
using UnityEngine;

public class JunkShopBG : BackgroundClassInteractive {
	
	void Start () {
		
		// Only the first visit sets changSleeping; on later visits it keeps whatever value the
		// conversation left.
		if (!GetFlag("beenInJunkShop")) {
			SetFlag("beenInJunkShop", true);
			SetFlag("changSleeping", true);
		}
		
		// In case we return to room without completing conversation
		if (GetFlag("changSleeping")) {
			MakeVisible("junk_wb_bird");
			
			MoveObject nellyMover = GetNellyMover();

			DoAnimationForObject("Downward", "Nelly");
			AnimationPicker nellyPicker = theCalls.GetNellyPicker();
			nellyPicker.DeactivateMovement = true;
			nellyPicker.DeactivateDirectionChange = true;
			BeamAndResetNellyToPositionWithSize(new Vector3(4.75f, -3.54f, 21.99f), 0.75f);
			nellyMover.enabled = false;
			
			// Blocking runs at once while the unblock is queued, so input returns only after the
			// queued lines finish.
			theCalls.BlockTouchEvents();			
			QueueWait(0.5f);
			QueueDisplayStringWithNumber(3895);
			QueueAnimationWithNameForObjectName("SMAlt2", "Sebastian");
			QueueWait(0.1f);
			QueueDisplayStringWithNumber(3896);
			QueueUnblockTouchEvent();
			
		} else {
			MakeInvisible("DoorClosed", true);
			MakeInvisible("junk_wb_bird", true);
			
			DoAnimationForObject("Idle", "Sebastian");
			BeamObjectToPositionWithSize("SebContainer", new Vector3(6.52f, -1.11f, 22f), 1f);
			GameObject seb = theCalls.GameObjectFind("Sebastian");
			if (seb) seb.GetComponent<Renderer>().sortingLayerName = "BehindNelly";
			QueueAnimationWithNameForObjectName("DownwardLeft", "Sebastian");
			
			MakeVisible("Door");
			DoAnimationForObject("Static", "Chang");
			
			
		}

		// These checks run in both branches, so collected items stay hidden on every return to the
		// room.
		if (GetFlag("gotWhisky")) {
			MakeInvisible("Bottle", true);
		}
		
		if (GetFlag("reelCollected")) {
			MakeInvisible("ReelShelf", true);
		}
	}

	public override void RoomLoad()
	{
		if (!GetFlag("changSleeping")) {
			MoveNellyToPosition(new Vector3(1.592291f, -4.516371f, 21.99f));
			QueueAnimationForProtagonist("DownwardLeft");
		}
	}

	public override void AfterMovie ()
	{
		// Touch is blocked both immediately and as the first queued step, and is unblocked only at
		// the end of the queue.
		theCalls.BlockTouchEvents();
		theCalls.UndoDuckToSilence();
		
		QueueBlockTouchEvent();
		
		QueueWait(1f);
		QueueMakeInvisibleByName("ProjectionLight");
		QueueMakeInvisibleByName("JunkLightScreen");
		QueueWait(0.5f);
		
		QueueAnimationWithNameForObjectName("Idle", "ProjectionScreen");
		QueueDoSoundEffect("proj_up", "ProjectionScreen");
		QueueWait(1f);
		
		MoveNellyToPosition(new Vector3(-1.629961f, -4.308849f, 21.5f));
		QueueAnimationForProtagonist("Downward");
		QueueWait(0.1f);
		QueueHalflongInteractAnimation();
		QueueMakeInvisibleByName("ReelInRoom");
		QueueWait(1f);
		QueueDisplayStringWithNumber(3953);
		QueueDisplayStringWithNumber(3954);
		QueueAnimationForProtagonist("Downward");
		QueueDisplayStringWithNumber(3955);
		QueueDisplayStringWithNumber(3956);
		theCalls.QueueRemoveFromInventory("Reel");
		
		QueueUnblockTouchEvent();
	}
}
