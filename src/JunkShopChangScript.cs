/*
 * Scripts Chang, whose behaviour hinges on "changSleeping". While that flag is true, examining and
 * interacting start "character" dialogues. Using Sebastian on him then plays the wake-up sequence:
 * it opens the door, invokes MakeNellyMoveAgain to clear the flag and unfreeze Nelly, then invokes
 * SwitchSebBack to place Sebastian. Once the flag is false, interacting walks Nelly over and opens
 * the "dChang_root" dialogue. The invoked methods are found by name, so their names must match
 * those strings.
 */
using UnityEngine;

public class JunkShopChangScript : ObjectInteractive {

	public override void Examine (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		QueueAnimationForProtagonist("LeftDownward");
		if (GetFlag("changSleeping"))  QueueDoDialogue("character", 36);
		else QueueDisplayStringWithNumber(2911);

	}
	
	public override void Interact (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		if (GetFlag("changSleeping")) QueueDoDialogue("character", 38);
		else {
			MoveNellyToPosition(new Vector3(-1.968f, -5.031151f, 21.5f), true);
			QueueAnimationForProtagonist("LeftDownward");
			QueueDoDialogue("dChang_root", 1);
		}
	}

	public override void InteractSebastian (RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory)
	{
		if (GetFlag("changSleeping")) {
			QueueBlockTouchEvent();
			QueueDisplayStringWithNumber(2917);
			QueueDisplayStringWithNumber(2918);
			QueueDisplayStringWithNumber(2919);
			theCalls.QueueAnimationWithNameForObjectName("Interact", "Sebastian");
			theCalls.QueueWait(0.5f);
			theCalls.QueueAnimationWithNameForObjectName("LeftDownward", "Sebastian");
			theCalls.QueueWait(6f);
			theCalls.QueueMakeInvisibleByName("junk_wb_bird");
			QueueDisplayStringWithNumber(2920);
			theCalls.QueueWait(1f);
			QueueDisplayStringWithNumber(2921);
			QueueDisplayStringWithNumber(2922);
			QueueDisplayStringWithNumber(2923);
			QueueDisplayStringWithNumber(2924);
			QueueDisplayStringWithNumber(2925);
			QueueDisplayStringWithNumber(2926);
			QueueWait(1f);
			
			// This flag is set as soon as the sequence is built, not when it plays; it is
			// "beenInJunkShopBefore", a different flag from the "beenInJunkShop" that JunkShopBG
			// checks.
			theCalls.SetFlag ("beenInJunkShopBefore", true);
			QueueAnimationWithNameForObjectName("Interact", "Chang");
			QueueAnimationWithNameForObjectName("Alt2", "Sebastian");
			QueueWait(1f);
			
			QueueDoSoundEffect("lever_click");
			QueueWait(0.2f);
			QueueMakeInvisibleByName("DoorClosed");
			theCalls.QueueMakeVisibleByName("Door");
			QueueDoDoorSound();
			QueueWait(1f);
			QueueDisplayStringWithNumber(2927);
			// Runs only after the door opens, so changSleeping stays true, and Nelly stays frozen,
			// through all the earlier steps.
			QueueInvokeInThisObject("MakeNellyMoveAgain");
			QueueWait(1f);
			MoveNellyToPosition(new Vector3(1.592291f, -4.516371f, 21.99f));
			QueueAnimationForProtagonist("DownwardLeft");
			QueueWait(1f);
			QueueInvokeInThisObject("SwitchSebBack");
			ResetActiveItemInInventory();
			theCalls.QueueUnblockTouchEvent();
		} else QueueDisplayStringWithNumber(4685);
	}

	private void SwitchSebBack ()
	{
		BeamObjectToPositionWithSize("SebContainer", new Vector3(6.52f, -1.11f, 22f), 1f);
		GameObject seb = theCalls.GameObjectFind("Sebastian");
		if (seb) seb.GetComponent<Renderer>().sortingLayerName = "BehindNelly";
		DoAnimationForObject("SecondModifiedAppear", "Sebastian");

	}

	private void SebFlyAway ()
	{
		QueueAnimationWithNameForObjectName("Right", "Sebastian");
		QueueWait(0.1f);
		QueueAnimationWithNameForObjectName("Interact", "Sebastian");
		QueueMoveObjectToPosition("Sebastian", new Vector3(8f, -2f, 21.9f), 2f);
	
	}
	
	public void MakeNellyMoveAgain ()
	{
		MoveObject nellyMover = theCalls.GetNellyMover();
		// The mover is re-enabled and reset only if it is found.
		if (nellyMover) {
			nellyMover.enabled = true;
			nellyMover.Reset();
		}
		AnimationPicker nellyPicker = theCalls.GetNellyPicker();
		nellyPicker.DeactivateMovement = false;
		nellyPicker.DeactivateDirectionChange = false;
		
		// Clearing changSleeping switches every junk shop object script to its awake responses and
		// sends JunkShopBG.Start into its else branch on the next entry.
		theCalls.SetFlag("changSleeping", false);
	}
	
	
	
	public override void InteractInventory (RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory)
	{
		// Any item except Sebastian gets one line; for Sebastian nothing is queued here.
		if (!activeInventory.Equals("Sebastian")) 
			QueueDisplayStringWithNumber(2929);
	}
}
