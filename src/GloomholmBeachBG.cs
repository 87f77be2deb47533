/*
 * Sets up the Gloomholm beach room. Start first restores the swapped-scroll look when swapScroll
 * is set. It then places Nelly, Sebastian and the camera for one of three entries: back from room
 * 31, the first visit, or any later visit. RoomFirstLoad plays the arrival scene with a fresh
 * inventory. It turns the pull tabs off, and they come back on at the end of the queue through
 * ReactivateTabs.
 */
using UnityEngine;
using System.Collections.Generic;								// Load in the Collections Namespace
using System.Runtime.Serialization.Formatters.Binary;			// For Saving and Loading
using System.IO;												// For Saving

public class GloomholmBeachBG : BackgroundClassInteractive
{
	void Start()
	{
		if(GetFlag("swapScroll"))
		{
			MakeInvisible("DroppedScroll", true);
			DoAnimationForObject("SecondModifiedInteract", "DroppedScroll");
			// NewScroll stays hidden once rodStaffWonOver is set, even though the swap has
			// happened.
			if(!GetFlag("rodStaffWonOver"))
			{
				MakeVisible("NewScroll");
			}
		}
		// Room 31 is the level GBeachVillageScript loads, and (10, -1.66) is the spot it walked
		// Nelly to. She reappears at that exit, at the smaller size 0.32.
		if(theAppInfos.GetSetting("previousRoom")==31)
		{
			NCGUI.SetPullTabsActiveState(true);
			BeamAndResetNellyToPositionWithSize(new Vector3(10f, -1.66f, 21.99f), 0.32f);
			DoAnimationForObject("ModifiedAppear", "Sebastian");
			QueueWait(0.05f);
			QueueAnimationWithNameForObjectName("RightDownward", "Sebastian");
			theCalls.BeamCamera(new Vector3(3.56f, -0.06f, 2f));

		}
		else if(!GetFlag("beenGloomholmBeach"))
		{
			// First visit only: touch is blocked with no unblock in Start, ElMono is shown and
			// animated, and the pull tabs are turned off.
			BeamAndResetNellyToPositionWithSize(new Vector3(-6.986101f, -4.689011f, 21.99f), 0.8f); 
			theCalls.BeamCamera(new Vector3(-6f, -4.8f, 2f));
			theCalls.BlockTouchEvents();
			MakeVisible("ElMono");
			DoAnimationForObject("Interact", "ElMono");
			theCalls.BeamCamera(new Vector3(-3.921903f, 0f, 2f));
			NCGUI.SetPullTabsActiveState(false);
		}
		else
		{
			BeamAndResetNellyToPositionWithSize(new Vector3(-2.593139f, -5.088412f, 21.99f), 0.8f); 
			theCalls.BeamCamera(new Vector3(-2.593139f, -5.088412f, 2f));
			NCGUI.SetPullTabsActiveState(true);
			DoAnimationForObject("ModifiedAppear", "Sebastian");
			QueueWait(0.1f);
			QueueAnimationWithNameForObjectName("RightDownward", "Sebastian");
		}
		// These flags are set after the branch test, so the first-visit branch runs only once.
		SetFlag("beenGloomholmBeach", true);
		SetFlag("sebFree", true);
		SetFlag("sebFollowing", true);
	}

	public void MoveNelly()
	{
		MoveNellyToPosition(new Vector3(-5.393367f, -4.176825f, 21.99f));
		QueueAnimationForProtagonist("LeftDownward");
	}

	public override void RoomFirstLoad()
	{
		// The inventory is emptied before Candle Melty and Packed Lunch are added without the
		// usual notification.
		ClearInventory();
		SetFlag("waterInFlask", true);
		QueueBlockTouchEvent();
		theCalls.CollectToInventoryDirectlyAndDontNotify("Candle Melty");
		theCalls.CollectToInventoryDirectlyAndDontNotify("Packed Lunch");
		NCGUI.SetPullTabsActiveState(false);
		QueueWait(1f);
		QueueDisplayStringWithNumber(5044);
		QueueWait(4f);
		QueueAnimationWithNameForObjectName("ModifiedAppear", "Sebastian");
		QueueWait(0.1f);
		QueueAnimationWithNameForObjectName("RightDownward", "Sebastian");
		QueueWait(1.5f);
		QueueAnimationForProtagonist("LeftUpward");
		QueueWait(0.2f);
		MoveNellyToPosition(new Vector3(-7.17f, -4.28f, 21.99f));
		QueueWait(0.5f);
		QueueDisplayStringWithNumber(4153);
		QueueDisplayStringWithNumber(4154);
		QueueDisplayStringWithNumber(4155);
		QueueDisplayStringWithNumber(4156);
		QueueDisplayStringWithNumber(4157);
		QueueAnimationForProtagonist("RightUpward");
		QueueWait(0.3f);
		QueueDisplayStringWithNumber(4158);
		QueueDisplayStringWithNumber(4159);
		QueueDisplayStringWithNumber(4160);
		QueueDisplayStringWithNumber(4161);
		QueueDisplayStringWithNumber(4162);
		QueueSetFlag("GBeachBeenBefore", true);
		// ReactivateTabs is called by its name through the queue, so renaming it breaks this call.
		// The tabs come back on only after every queued line has played.
		QueueInvokeInThisObject("ReactivateTabs");
		QueueUnblockTouchEvent();
		QueueDoDialogue("dPtarmigan_root");
	}

	void ReactivateTabs()
	{
		NCGUI.SetPullTabsActiveState(true);
	}
}
