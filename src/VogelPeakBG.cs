/*
 * Sets up the Vogel Peak room when it starts. It restores the lever and door from flags and uses
 * the previous-room setting to decide whether the shuttle is parked here and where Nelly appears.
 * When the shuttle should be moving but is absent, it starts the shuttle script's arrival with
 * Nelly aboard and hides Nelly meanwhile. It also plays Sebastian's entrance and, on the first
 * load, shows a tutorial.
 */
using UnityEngine;

public class VogelPeakBG : BackgroundClassInteractive 
{
	private void Start() 
	{
		if(GetFlag("fixedShuttle"))
			MakeVisible("LeverUp");

		if(GetFlag("VogelPeakDoorOpen"))
		{
			MakeVisible("EntranceOpen");
			MakeInvisible("EntranceClosed");
		}

		// previousRoom holds the number of the room the player came from and drives both shuttle
		// presence and Nelly's spawn below.
		int setting = theAppInfos.GetSetting( "previousRoom");

		if(GetFlag("shuttleMovesAlongNow"))
		{
			// Arriving from a room below 9 or from room 29 means the shuttle is parked here; any
			// other room, such as 9, marks it absent so it is called in below.
			if(setting < 9 || setting == 29)
			{
				MakeShuttleVisible();
				SetFlag("VBshuttleHere", true);
			}
			else
				SetFlag("VBshuttleHere", false);
		}
		else
		{
			MakeShuttleInvisible();
		}

		// Coming from room 8 or 29 places Nelly at the entrance at size 0.55, facing down.
		if(setting == 8 || setting == 29)
		{
			BeamAndResetNellyToPositionWithSize(new Vector3(-2.29f, -4.14f, 21.99f), 0.55f);
			QueueAnimationForProtagonist("Downward");
		}

		// Touch events stay blocked, and Nelly and her shadow stay hidden, until the shuttle
		// script's arrival sequence shows her and unblocks input.
		if(GetFlag("shuttleMovesAlongNow") && !GetFlag("VBshuttleHere"))
		{
			MakeShuttleInvisible();

			GameObject shuttleObject = theCalls.GameObjectFind("Shuttle");
			if(shuttleObject)
			{
				theCalls.BlockTouchEvents();

				VogelPeakShuttleScript scr = shuttleObject.GetComponent<VogelPeakShuttleScript>();
				if(scr != null)
					scr.CallShuttle(true);
			}

			MakeInvisible("Nelly");
			MakeInvisible("NellysShadow");
		}

		DoAnimationForObject("ModifiedAppear", "Sebastian");
		QueueWait(0.1f);
		QueueAnimationWithNameForObjectName("RightDownward", "Sebastian");
	}

	private void MakeShuttleVisible()
	{
		// When theCalls is still null, FunctionCalls is looked up on the object tagged
		// PersistentTag before any object lookups.
		if(theCalls == null)
		{
			if(persist == null)
				persist = GameObject.FindGameObjectWithTag("PersistentTag");
			
			if(persist)
				theCalls = persist.GetComponent<FunctionCalls>(); 	// search the events object
		}

		MakeVisible("ShuttleWheel");
		MakeVisible("Shuttle");
		MakeInvisible("ShuttleDoorClosed");
		MakeVisible("ShuttleDoorOpen");

		// FunAnimator's repeated move is started on ShuttleObject when the shuttle is shown
		// parked.
		GameObject shuttleObject = theCalls.GameObjectFind("ShuttleObject");
		if(shuttleObject)
		{
			FunAnimator animator = shuttleObject.GetComponent<FunAnimator>();
			if(animator != null)
				animator.RepeatRepeatMove();
		}
	}

	/// <summary>
	/// Hides the shuttle parts through their renderers and disables the shuttle collider, so the
	/// hidden shuttle can't be tapped; any part that is not found is skipped.
	/// </summary>
	private void MakeShuttleInvisible()
	{
		GameObject shuttle = theCalls.GameObjectFind("Shuttle");
		GameObject shuttleFront = theCalls.GameObjectFind("ShuttleFront");

		GameObject wheel = theCalls.GameObjectFind("ShuttleWheel");
		GameObject closed = theCalls.GameObjectFind("ShuttleDoorClosed");
		GameObject open = theCalls.GameObjectFind("ShuttleDoorOpen");

		if(wheel != null)
			wheel.GetComponent<Renderer>().enabled = false;
		
		if(shuttleFront != null)
			shuttleFront.GetComponent<Renderer>().enabled = false;
		
		if(closed != null)
			closed.GetComponent<Renderer>().enabled = false;
		
		if(open != null)
			open.GetComponent<Renderer>().enabled = false;
		
		if(shuttle != null)
		{
			shuttle.GetComponent<Renderer>().enabled = false;
			shuttle.GetComponent<Collider>().enabled = false;
		}
	}

	/// <summary>
	/// Input stays blocked for 2.8 seconds on the first visit, then ShowTut runs by name to open
	/// the SebastianTalk tutorial.
	/// </summary>
	public override void RoomFirstLoad()
	{	
		QueueBlockTouchEvent();
		QueueWait(2.8f);
		QueueUnblockTouchEvent();
		QueueInvokeInThisObject("ShowTut");
	}

	public void ShowTut()
	{
		TutorialManager.ShowTutorial("SebastianTalk");
	}
}
