/*
 * Moves the shuttle between Vogel Peak and the harbour. Tapping it seats Nelly inside by parenting
 * her to Shuttle and closing the door, then SendShuttle drives it away and loads level 9.
 * CallShuttle brings it in, empty or with Nelly aboard, and is used by the room setup and the
 * lever. Each sequence is chained through Invoke by method name: wheel stop, then door open, then
 * Nelly's exit.
 */
using UnityEngine;

public class VogelPeakShuttleScript : ObjectInteractive 
{
	/// <summary>
	/// Every timing is derived from this value: travel takes 2.6 - 0.7 = 1.9 s, the wheel stops at
	/// 1.8 s, the door opens 0.5 s later at 2.3 s, and Nelly leaves 0.5 s after that, at 2.8 s.
	/// </summary>
	private float timeForLeaving = 2.6f;
	
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(3384);
	}

	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		// Touch is blocked again after clearing paths and after the move, so the boarding sequence
		// can't be interrupted.
		QueueBlockTouchEvent();
		theCalls.ClearPathAndAnimations();
		QueueBlockTouchEvent();

		MoveNellyToExactPositionAndSize(new Vector3(3.58f, -1.33f, 21.99f), 0.45f);
		QueueBlockTouchEvent();

		// ParentStuff runs before the door closes, so Nelly's transform follows Shuttle and she is
		// drawn behind its front.
		QueueInvokeInThisObject("ParentStuff");
		QueueAnimationForProtagonist("Downward");
		QueueWait(0.7f);
		
		QueueInvokeInThisObject("DoorStuff");
		QueueMakeInvisibleByName("ShuttleDoorOpen");
		QueueMakeVisibleByName("ShuttleDoorClosed");
		QueueMakeInvisibleByName("Nelly");
		QueueDoSoundEffect("door_slam");
		
		QueueWait(0.5f);

		// After the half-second wait, SendShuttle starts the departure.
		QueueInvokeInThisObject("SendShuttle");
	}

	// Load Harbor
	public void GotoHarbour()
	{
		QueueLevelLoad(9);
	}

	private void DoorStuff()
	{
		// The open door is moved to the BehindNelly layer before it is hidden.
		GameObject dO = theCalls.GameObjectFind("ShuttleDoorOpen");
		if(dO)
		{
			ObjectInteractive dOScript = dO.GetComponent<ObjectInteractive>();
			dOScript.SetSortingLayerName("BehindNelly");
		}
	}

	private void ParentStuff()
	{
		MakeVisible("ShuttleFront");
		MakeInvisible("NellysShadow");
		
		// Nelly's sorting is set to BehindNelly order 3 so that the ShuttleFront shown above
		// covers her.
		GameObject nelly = theCalls.FindProtagonist();
		ObjectInteractive nScript = nelly.GetComponent<ObjectInteractive>();
		if(nScript)
		{
			nScript.SetSortingLayerName("BehindNelly");
			nScript.SetSortingLayerOrder(3);
		}
		
		GameObject shut = theCalls.GameObjectFind("Shuttle");
		if(nelly && shut)
			nelly.transform.SetParent(shut.transform);
	}

	/// <summary>
	/// Places ShuttleObject at the start point and moves it to the peak over 1.9 s. The parts are
	/// shown only when all five are found. With withNellyInside, Nelly is moved along the same path
	/// offset by correction, so she arrives inside it; without, only the door opens.
	/// shuttleMovesAlongNow is set even if ShuttleObject is missing.
	/// </summary>
	public void CallShuttle(bool withNellyInside)
	{
		Vector3 atolDestination = new Vector3(3.729113f, 0.583159f, 20.0f);
		Vector3 startingPoint = new Vector3(11.31f, -1.66f, 20.0f);

		if(theCalls == null)
		{
			if(persist == null)
				persist = GameObject.FindGameObjectWithTag("PersistentTag");
			
			if(persist)
				theCalls = persist.GetComponent<FunctionCalls>(); 	// search the events object
		}

		GameObject shuttle = theCalls.GameObjectFind("ShuttleObject");
		if(shuttle != null)
		{
			MoveObject moveScr = shuttle.GetComponent<MoveObject>();
			if(moveScr != null)
			{
				shuttle.transform.position = startingPoint;
				
				GameObject wheel = theCalls.GameObjectFind("ShuttleWheel");
				GameObject front = theCalls.GameObjectFind("ShuttleFront");
				GameObject shut = theCalls.GameObjectFind("Shuttle");
				GameObject closed = theCalls.GameObjectFind("ShuttleDoorClosed");
				GameObject open = theCalls.GameObjectFind("ShuttleDoorOpen");

				moveScr.SetTargetPosition(atolDestination, (timeForLeaving-0.7f));
				moveScr.Unsuspend();
				
				if(wheel != null&&shut != null&&closed != null&&open != null&&front!=null)
				{				
					wheel.GetComponent<Renderer>().enabled = true;
					closed.GetComponent<Renderer>().enabled = true;
					shut.GetComponent<Renderer>().enabled = true;
					front.GetComponent<Renderer>().enabled = true;
					shut.GetComponent<Collider>().enabled = true;
					
					Animate("ShuttleWheel", "Interact");
					DoSound("shuttle_wheel", "ShuttleObject");
				}
				
				if(withNellyInside)
				{
					Invoke("StopWheelWithNelly", timeForLeaving-0.8f);

					GameObject nellyGO = theCalls.FindProtagonist();
					if(nellyGO != null)
					{
						AnimationPicker animPiccer = nellyGO.GetComponent<AnimationPicker>();
						animPiccer.ChangeAnimationDirection("Downward");
						animPiccer.ChangeAnimationState("Idle");

						MoveObject moveNelly = nellyGO.GetComponent<MoveObject>();
						if(moveNelly != null)
						{
							// Nelly is kept at this offset from the shuttle, for example starting
							// at (11.16, -3.574, 20) and ending at (3.579, -1.331, 20), close to
							// her boarding spot.
							Vector3 correction = new Vector3(0.15f, 1.914f, 0f);
							moveNelly.SetTargetSize(new Vector3(0.45f, 0.45f, 0.04f), true);
							moveNelly.SetTargetPosition(startingPoint-correction, true);
							moveNelly.Unsuspend();

							moveNelly.SetTargetPosition(atolDestination-correction, (timeForLeaving-0.7f));
							moveNelly.Unsuspend();

							// The size set here is the same 0.45 used when she boarded.
							DoResetNellysSize(0.45f);
						}

						ObjectInteractive nellyOI = nellyGO.GetComponent<ObjectInteractive>();
						if(nellyOI)
						{
							nellyOI.SetSortingLayerName("BehindNelly");
							nellyOI.SetSortingLayerOrder(5);
						}
					}
				}
				else
				{
					Invoke("StopWheel", timeForLeaving-0.8f);
				}

				if(open)
				{
					ObjectInteractive openOI = open.GetComponent<ObjectInteractive>();
					openOI.SetSortingLayerName("BehindNelly");
				}
			}

			// VBshuttleHere is set only when ShuttleObject exists.
			SetFlag("VBshuttleHere", true);
		}

		SetFlag("shuttleMovesAlongNow", true);
	}

	public void SendShuttle()
	{
		// Input is blocked for 2.29 s, longer than the 1.9 s departure after which GotoHarbour
		// runs.
		BlockInputForSeconds(2.29f);

		if(theCalls == null)
		{
			if(persist == null)
				persist = GameObject.FindGameObjectWithTag("PersistentTag");
			
			if(persist)
				theCalls = persist.GetComponent<FunctionCalls>(); 	// search the events object
		}

		Vector3 startingPoint = new Vector3(11.31f, -1.66f, 20.0f);

		GameObject shuttle = GameObject.Find("ShuttleObject");
		if(shuttle != null)
		{
			MoveObject moveScr = shuttle.GetComponent<MoveObject>();
			if(moveScr != null)
			{
				DoSound("shuttle_wheel", "ShuttleObject");
				Animate("ShuttleWheel", "Interact");

				moveScr.SetTargetPosition(startingPoint, (timeForLeaving-0.7f));
				moveScr.Unsuspend();
			}

			// Marks the shuttle as gone, so a later lever pull calls it back.
			SetFlag("VBshuttleHere", false);
		}

		Invoke("GotoHarbour", timeForLeaving-0.7f);
	}

	/// <summary>
	/// Stops the wheel and its sound at 1.8 s, then opens the empty shuttle's door half a second
	/// later.
	/// </summary>
	private void StopWheel()
	{
		Animate("ShuttleWheel", "Idle");
		theCalls.StopSound("ShuttleObject");

		Invoke("OpenDoor", 0.5f);
	}

	/// <summary>
	/// Same as StopWheel, but then continues to the door opening that lets Nelly out.
	/// </summary>
	private void StopWheelWithNelly()
	{
		Animate("ShuttleWheel", "Idle");
		theCalls.StopSound("ShuttleObject");

		Invoke("OpenDoorWithNelly", 0.5f);
	}

	private void OpenDoor()
	{
		DoSound("door_open_shuttle", "ShuttleObject");
		MakeInvisible("ShuttleDoorClosed");
		MakeVisible("ShuttleDoorOpen");

		GameObject shutDO = theCalls.GameObjectFind("ShuttleDoorOpen");
		if(shutDO)
		{
			ObjectInteractive shutDOScript = shutDO.GetComponent<ObjectInteractive>();
			// The open door is drawn in front of Nelly again once it is showing.
			shutDOScript.SetSortingLayerName("InFrontOfNelly");
		}
	}

	private void OpenDoorWithNelly()
	{
		DoSound("door_open_shuttle", "ShuttleObject");
		MakeInvisible("ShuttleDoorClosed");
		MakeVisible("ShuttleDoorOpen");

		GameObject shutDO = theCalls.GameObjectFind("ShuttleDoorOpen");
		if(shutDO)
		{
			ObjectInteractive shutDOScript = shutDO.GetComponent<ObjectInteractive>();
			shutDOScript.SetSortingLayerName("InFrontOfNelly");
		}

		// Nelly and her shadow were hidden during boarding or by VogelPeakBG, and are shown again
		// here before she exits.
		MakeVisible("Nelly");
		MakeInvisible("NellysShadow");
		Invoke("NellyExit", 0.5f);
	}

	private void NellyExit()
	{
		// Restores Nelly's normal layer and order 10, walks her out of the shuttle, and releases
		// the touch block held since boarding or since the room started.
		GameObject nelly = theCalls.FindProtagonist();
		ObjectInteractive nellyScript = nelly.GetComponent<ObjectInteractive>();
		if (nellyScript)
		{
			nellyScript.SetSortingLayerName("NellyLayer");
			nellyScript.SetSortingLayerOrder(10);
		}

		MakeInvisible("ShuttleFront");
		MakeVisible("NellysShadow");

		MoveNellyToPosition(new Vector3(3.58f, -1.5f, 21.99f));
		QueueUnblockTouchEvent();
	}
}
