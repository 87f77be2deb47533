/*
 * Restores the beach from saved flags on load and plays a scene on the first visit. Start poses
 * Sebastian from sebFree and sebFollowing. Once VBPathEnabled is set, it opens the path walkway
 * and exit to level 7; it also hides the conch's Zzz and the tree stump as flags require. It beams
 * Nelly to a fixed spot when arriving from room 7 or above other than 36. On the first visit it
 * blocks touch and sets doDialogue, which RoomLoad later reads to show two lines and unblock
 * touch.
 */
using UnityEngine;

public class VogelBeachBG : BackgroundClassInteractive
{
	/// <summary>
	/// Set only on the first visit in Start. RoomLoad's unblock depends on it, so the block in
	/// Start and the unblock in RoomLoad must stay paired.
	/// </summary>
	private bool doDialogue = false;

	void Start()
	{
		bool	isFollow = GetFlag("sebFollowing");
		bool	isFree = GetFlag("sebFree");
		bool 	pathEnabled = GetFlag("VBPathEnabled");
		SetFlag("inSecondAct", true);
		
		if(pathEnabled)
		{
			Animate("Path", "ModifiedIdle", false);
			ActivateWalkwayGroup("RemoteWalkway");
		}
		
		// Three Sebastian states: not freed, freed but not following, and following, which plays
		// an appear animation before turning him.
		if(!isFree)
		{
			DoAnimationForObject("SMAlt3", "Sebastian");
		}
		else if (isFree && !isFollow)
		{
			DoAnimationForObject("RightDownward", "Sebastian");
		}
		else 
		{
			DoAnimationForObject("ModifiedAppear", "Sebastian");
			QueueWait(0.1f);
			QueueAnimationWithNameForObjectName("RightDownward", "Sebastian");
		}
		
		int		prevRoom = ObjectInteractive.theAppInfos.GetSetting("previousRoom");
		
		// Example: previousRoom 7 or 12 moves Nelly, while 36 or 5 leaves her where the room puts
		// her.
		if(prevRoom >= 7 && prevRoom != 36)
		{
			BeamAndResetNellyToPositionWithSize(new Vector3(-0.62f, 0.69f, 21.99f), 0.5f);
			DoAnimationForObject("Downward", "Nelly");
			QueueWait(2);
		}
		
		if(pathEnabled)
		{
			ChangeTagOfObject("Path", "WalkbehindAndExitTag");
			ActivateExitToLevel("Path", 7);
		}
		else
		{
			GameObject pathOb = ObjectInteractive.theCalls.GameObjectFind("Path");
			if(pathOb)
			{
				ObjectInteractive pathScript = pathOb.GetComponent<ObjectInteractive>();
				
				if(pathScript)
				{
					// With the path closed, the Path object is renamed with 529 instead of
					// becoming an exit.
					pathScript.RenameObject(529);
				}
			}
		}
		
		if(GetFlag("ConchInvisible"))
		{
			DoAnimationForObject("Interact", "Zzz");
			MakeInvisible("Zzz", true);
		}
		else
		{
			DoAnimationForObject("ModifiedInteract", "Zzz");
		}
		
		if(GetFlag("sebastianHelpedWithPath"))
		{
			MakeInvisible("Tree Stump", true);
		}
		
		if(!GetFlag("VogelBeachBeenBefore"))
		{
			doDialogue = true;
			SetFlag("learCrazy", true);
			// Blocked directly, not queued, so no input gets through before RoomLoad's queued
			// unblock.
			ObjectInteractive.theCalls.BlockTouchEvents();
			SetFlag("VogelBeachBeenBefore", true);
			DoAnimationForObject("Upward", "Nelly");
			QueueAnimationForProtagonist("SMAlt3");
			QueueWait(1.0f);
			QueueAnimationForProtagonist("Downward");
			QueueWait(1.0f);
		}
	}
	
	public override void RoomLoad()
	{
		if(doDialogue)
		{
			QueueWait(1.0f);
			QueueDisplayStringWithNumber(3370);
			QueueDisplayStringWithNumber(3371);
			QueueUnblockTouchEvent();
		}
	}
}
