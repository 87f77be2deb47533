/*
 * Sets up the quay room from saved flags and then watches where the player character stands each
 * frame. On the first visit, Start queues an intro of sound and text with input blocked. On later
 * visits it hides or shows scene objects by flag and places the character and camera according to
 * the previous room number. RoomLoad then takes the roof plank back into inventory when the
 * character arrives from room 3. Update pins the camera rigid body once the character walks left
 * of x = -8.5 and releases it on return, and while it is pinned it now and then plays an extra
 * animation on the "Tar" object.
 */
using UnityEngine;

public class BackgroundRQ : BackgroundClassInteractive 
{
	/// <summary>
	/// Scene object name shared by the wig idle animation in Start and the periodic animation
	/// queued in Update.
	/// </summary>
	private const string tarName = "Tar";
	private MoveObject theNellyMover;
	private CameraController theCamCon;

	/// <summary>
	/// True while the character is left of x = -8.5. Update checks it so the camera pin and release
	/// each run once per crossing, not on every frame.
	/// </summary>
	private bool stuckLeft;
	public GameObject controllerPoint6;
	public GameObject controllerPoint7;

	private GameObject tarObject;
	private AnimationPicker tarPicker;
	private AnimationPicker nellyPicker;
	private GameObject theRigidBody;
	private RBScript theRBS;

	/// <summary>
	/// Seconds until the first extra animation after pinning; each later wait is set to 15. The
	/// timer is not reset on release, so any remaining countdown carries over to the next pin.
	/// </summary>
	private float tarTimer = 4.0f;

	void Start() 
	{
		theNellyMover = theCalls.GetNellyMover();
		theCamCon = gameObject.GetComponent<CameraController>();
		if (!GetFlag("RubicundQuaySeenBefore"))
		{
			SetFlag("RubicundQuaySeenBefore", true);
			// Input stays blocked until the queued unblock at the end of the intro runs.
			theCalls.BlockTouchEvents();
			QueueWait(1.5f);
			theCalls.QueueDoSoundEffect("winch", "Crate");
			QueueDisplayStringWithNumber(3154);
			QueueDisplayStringWithNumber(3155);
			QueueDisplayStringWithNumber(3156);
			QueueDisplayStringWithNumber(3157);
			QueueDisplayStringWithNumber(3158);
			QueueWait(0.7f);
			QueueDisplayStringWithNumber(3159);
			QueueDisplayStringWithNumber(3160);
			QueueUnblockTouchEvent();
		}
		else 
		{
			MakeInvisible("Crate_door", true);
			MakeInvisible("Crate", true);
		
			if (GetFlag("harbourPass"))
			{
				MakeInvisible("Ships", true);
				MakeVisible("Nethers");
				// With the ships hidden, the room's far right bound moves out to x 13.032 and the
				// two extra right side controller points are switched on.
				PositionFarRight = new Vector3(13.032f, -1.784252f, 21.99f);
				EnableControllerPointsRight();
			}
			if (GetFlag("rqRagInvisible"))
			{
				MakeInvisible("Ragged Fleece", true);
			}
			if (GetFlag("beenInCabin"))
			{
				MakeVisible("WindowClosed");
				MakeInvisible("WindowOpen", true);
				MakeInvisible("Door", true);
				MakeVisible("DoorHotSpot");
			}
			if (GetFlag("tarWig"))
			{
				Animate(tarName, "ModifiedIdle");
			}
			// The gannet is shown only while needsUniform is set and the gannet is not in
			// inventory. The egg hides once the gannet is nested or collected.
			bool gannetInNest = GetFlag("gannetInNest");	
			if (GetFlag("needsUniform") && !GetFlag("gannetInInventory"))
			{
				if (!gannetInNest)
				{
					MakeVisible("Gannet");
					Animate("Gannet", "ModifiedInteract", false);
				}
				else
				{
					MakeInvisible("Gannet", true);
				}
			}
			if (gannetInNest || GetFlag("collectedGannet"))
			{
				MakeInvisible("Egg", true);
			}
			if (GetFlag("plankOnMast"))
			{		
				DoAnimationForObject("ModifiedIdle", "PlankLadder");
				MakeVisible("PlankLadder");
				ActivateWalkwayGroup("WalkwayCrowsNest");
			}
            // The previous room picks the entry spot: 3 puts the character at the roof end, 4 at
            // the cave entrance, and any other value keeps the default placement.
            int lastRoom = theAppInfos.GetSetting("previousRoom");
			bool theRoofPlank = GetFlag("plankOnRoof");
			if (theRoofPlank)
			{		
				DoAnimationForObject("ModifiedIdle", "PlankBridge");
				MakeVisible("PlankBridge");
				// Coming from room 3, the roof walkway is left inactive because RoomLoad takes the
				// plank away straight after.
				if (lastRoom != 3)
				{
					ActivateWalkwayGroup("WalkwayRoof");
				}
			}
			if (lastRoom == 3)
			{
				if (theRoofPlank)
				{
					BeamAndResetNellyToPositionWithSize(new Vector3(-2.26f, -0.02f, 21.99f), 0.4f);
					// Touch stays blocked so the plank pickup queued by RoomLoad runs before the
					// player gets control; RoomLoad queues the unblock.
					theCalls.BlockTouchEvents();
					DoAnimationForObject("Downward", "Nelly");
				}
				else
				{
					BeamAndResetNellyToPositionWithSize(new Vector3(-2.26f, -0.02f, 21.99f), 0.4f);
					DoAnimationForObject("Downward", "Nelly");
				}
				theCalls.BeamCamera(new Vector3(-2.42f, 1.73f, 2));
			}
			else if (lastRoom == 4)
			{
				BeamAndResetNellyToPositionWithSize(new Vector3(-14.7f, 1.8f, 22), 0.3f);
				QueueAnimationForProtagonist("Downward");
				theCalls.BeamCamera(new Vector3(-14.71f, 1.78f, 2));
			}
		}
	}

	/// <summary>
	/// Turns on whichever of the two right side points are assigned, then re-indexes so that the
	/// new points are counted.
	/// </summary>
	public void EnableControllerPointsRight()
	{
		if (controllerPoint6)
		{
			controllerPoint6.SetActive(true); 
		}
		if (controllerPoint7)
		{
			controllerPoint7.SetActive(true);
		}
		IndexControllerPoints();
	}

	/// <summary>
	/// Acts only when the roof plank is set and the previous room is 3, the same case in which
	/// Start left input blocked. It walks the character to the plank, picks it up, hides the
	/// bridge, clears the flag and finally unblocks input.
	/// </summary>
	public override void RoomLoad()
	{
		if (GetFlag("plankOnRoof"))
		{
            if (theAppInfos.GetSetting("previousRoom") == 3)
			{
				QueueBlockTouchEvent();
				QueueDisplayStringWithNumber(3153);
				MoveNellyToPosition(new Vector3(-5.42f, 2.08f, 21.99f));
				QueueAnimationForProtagonist("Right");
				QueueCrouchAnimation();
				QAnimForObjectName("ModifiedInteract", "PlankBridge");
				CollectToInventory("Plank");
				QWait(1);
				QueueMakeInvisibleByName("PlankBridge");
				QueueSetFlag("plankOnRoof", false);
				QueueUnblockTouchEvent();
			}
		}
	}

	public override void Update()
	{
		base.Update();
		// References still missing are looked up again on every frame, so a null result from Start
		// is retried.
		if (theNellyMover == null)
		{
			theNellyMover = theCalls.GetNellyMover();
		}
		if (theCamCon == null)
		{
			theCamCon = gameObject.GetComponent<CameraController>();
		}
		if (theNellyMover != null)
		{
			float x = theNellyMover.GetPosition().x;
			// Pins the camera rigid body at x -13.39 with y set 4.5 character heights above the
			// character's position. For example, at y 1.8 with height 0.3, y = 1.8 + 1.35 = 3.15.
			// Horizontal movement is then disabled once that move finishes.
			if (!stuckLeft && x < -8.5f)
			{
				stuckLeft = true;
				if (theRigidBody == null)
				{
					theRigidBody = theCalls.GameObjectFind("CameraRB");
				}
				if (theRigidBody)
				{
					if (!theRBS)
					{
						theRBS = theRigidBody.GetComponent<RBScript>();
					}
					if (theRBS)
					{
						theRBS.MoveRBToHorizontalPosition(new Vector3(-13.39f, theNellyMover.GetPosition().y + (theNellyMover.GetSize().y * 4.5f), 23), true);
						theRBS.DisableHorizontalMovementAfterMovement();
					}
				}
			}
			else if (stuckLeft && x >= -8.5f)
			{
				// Crossing back restores camera movement on both axes and makes the camera follow
				// the character again.
				stuckLeft = false; 
				if (theRigidBody == null)
				{
					theRigidBody = theCalls.GameObjectFind("CameraRB");
				}
				if (theRigidBody)
				{
					if (!theRBS)
					{
						theRBS = theRigidBody.GetComponent<RBScript>();
					}
					if (theRBS)
					{
						theRBS.EnableVerticalMovement();
						theRBS.EnableHorizontalMovement();
						theRBS.FollowNellyAgain();
					}
				}
			}
			// While pinned, the timer counts down by frame time. At zero it is set to 15 seconds,
			// and only if neither object is talking and the GUI is in no active mode is a short
			// animation queued, followed by Idle; otherwise that turn is skipped.
			if (stuckLeft)
			{
				if (tarTimer > 0)
				{
					tarTimer -= Time.deltaTime; 
				}
				else
				{
					tarTimer = 15;
					if (tarObject == null)
					{
						tarObject = theCalls.GameObjectFind(tarName);
					}
					if (tarObject)
					{
						if (tarPicker == null)
						{
							tarPicker = tarObject.GetComponent<AnimationPicker>();
						}
						if (tarPicker)
						{
							if (nellyPicker == null)
							{
								nellyPicker = theCalls.GetNellyPicker();
							}
							if (tarPicker.GetActiveState() != AnimationPicker.AnimState.Talk && nellyPicker != null && 
								nellyPicker.GetActiveState() != AnimationPicker.AnimState.Talk && theGui && 
								theGui.GetActiveMode() == Gui.activeMode.Nothing)
							{
								int randNum = UnityEngine.Random.Range(1, 3);
								if (randNum == 3)
								{
									randNum = 2;
								}
								if (randNum == 1)
								{
									QueueAnimationWithNameForObjectName("Alt2", tarName);
								}
								else
								{
									QueueAnimationWithNameForObjectName("Alt2", tarName);
								}
								QueueWait(0.1f);
								QueueAnimationWithNameForObjectName("Idle", tarName);
							}
						}
					}
				}		
			}
		}
	}
}
