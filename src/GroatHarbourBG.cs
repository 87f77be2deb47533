/*
 * Sets up the harbour on load and keeps the camera and Sebastian following Nelly. Start picks
 * Nelly's entry point, the shuttle state and Sebastian's pose from the previous room number. It
 * records in rehab and moveNelly what RoomLoad must queue later. With trialOn set, RoomLoad plays
 * a closing scene and loads level 15 instead. Update pans the camera between a left and a right
 * view as Nelly crosses x = -0.8, and turns Sebastian 1.5 s later.
 */
using UnityEngine;
public class GroatHarbourBG : BackgroundClassInteractive
{
	/// <summary>
	/// Set by Start for arrivals from room 11 or above, except 37. RoomLoad then walks Nelly in and
	/// unblocks the touches Start blocked.
	/// </summary>
	private bool moveNelly;

	/// <summary>
	/// True when trialOn held at Start; RoomLoad then runs the trial scene instead of the normal
	/// entry.
	/// </summary>
	private bool rehab;

	void Start()
	{
		// Holding the papers, the passage and the detector together starts the trial, which the
		// rest of Start and RoomLoad read.
		if (GetFlag("gotPapersMarque") && GetFlag("gotPassage") && GetFlag("gotDetector"))
		{
			SetFlag("trialOn", true);
		}
		// theCalls is fetched from the persistent object if it is not set yet, since the code
		// below uses it right away.
		if (theCalls == null)
			{
				if (persist == null)
				{
					persist = GameObject.FindGameObjectWithTag("PersistentTag");
				}
				if (persist)
					theCalls = persist.GetComponent<FunctionCalls>();
			}
		int lastRoom = theAppInfos.GetSetting("previousRoom");
		
		GameObject shuttle = theCalls.GameObjectFind("Shuttle");
		GameObject closed = theCalls.GameObjectFind("ShuttleDoorClosed");
		if (closed != null)
		{
			// The closed shuttle door is hidden on every load.
			closed.GetComponent<Renderer>().enabled = false;
		}
		if (GetFlag("trialOn"))
		{
			theCalls.BlockTouchEvents();
			MakeInvisible("Privateer", true);
			MakeInvisible("Second Privateer", true);
			GameObject theP = theCalls.GameObjectFind("Privateer");
			if (theP)
			{
				theP.SetActive(false);	
			}	
			MakeVisible ("Rehab");
			rehab = true;
		}
		else if (GetFlag("talkedPrivateers"))
		{
			theCalls.ChangeAnimationOfObject("ModifiedInteract", "SeatWithWhiskey", false);
		}
		// Branches are tested in order, so 29 is caught here before the later test for 11 and
		// above. For example, 7 or 29 arrive by shuttle, 10 at the cabin door, 12 on the right
		// with a walk-in, 37 at the board, and 9 falls to the last branch.
		if (lastRoom == 6 || lastRoom == 7 || lastRoom == 8 || lastRoom == 29)
		{
			theCalls.BeamCamera(new Vector3 (-5.061903f, -0.020f, 2f));
			if (!rehab)
			{
				
			// For the shuttle arrival, Nelly and her shadow are hidden and the shuttle is called.
			// Touches stay blocked until DialogueWithZandt runs 6 s later.
			if (shuttle != null)
			{
				GroatHarbourShuttleScript script = shuttle.GetComponent<GroatHarbourShuttleScript>();
				if (script != null)
				{
					GameObject protag = theCalls.FindProtagonist();
					if (protag)
					{
						MoveObject mo = protag.GetComponent<MoveObject>();
						if (mo)
						{
							mo.MakeInvisible(true);
						}	
					}	
					MakeInvisible("NellysShadow", true);
					
					script.CallShuttle(true);
					SetFlag("shuttleHere", true);
				}
			}
			
			
			theCalls.BlockTouchEvents();
			Invoke("DialogueWithZandt", 6.0f);
			}
			else
			{
				// During the trial the shuttle scene is skipped, and Nelly is placed where
				// DialogueWithZandt would have walked her.
				BeamAndResetNellyToPositionWithSize(new Vector3(-9.63f, -4.16f, 21.99f),0.6f);
				theCalls.BeamCamera(new Vector3 (-9.63f, -4.16f, 2f));
			}
			DoAnimationForObject("SecondModifiedAppear", "Sebastian");
			QueueWait(0.1f);
			QueueAnimationWithNameForObjectName("LeftDownward","Sebastian");
		} 
		else if (lastRoom == 10)
		{
			BeamAndResetNellyToPositionWithSize(new Vector3(0.52f, -1.52f, 21.99f),0.3f);
			theCalls.BeamCamera(new Vector3 (0.52f, -1.52f, 2f));
			QueueAnimationForProtagonist("RightDownward");
			MakeShuttleVisible();
			DoAnimationForObject("ModifiedAppear", "Sebastian");
			QueueWait(0.1f);
			QueueAnimationWithNameForObjectName("RightDownward","Sebastian");
		}
		else if (lastRoom >= 11 && lastRoom != 37)
		{
			BeamAndResetNellyToPositionWithSize(new Vector3(7.58f, -2.52f, 21.99f), 0.25f);
			theCalls.BeamCamera(new Vector3(7.58f, -2.52f, 2f));
			moveNelly = true;
			theCalls.BlockTouchEvents();
			MakeShuttleVisible();
			DoAnimationForObject("ModifiedAppear", "Sebastian");
			QueueWait(0.1f);
			QueueAnimationWithNameForObjectName("RightDownward","Sebastian");
		}
		else if (lastRoom == 37)
		{
			BeamAndResetNellyToPositionWithSize(new Vector3(-8.57f, -5.41f, 21.99f), 0.7f);
			theCalls.BeamCamera(new Vector3(-8.57f, -5.41f, 2f));
			MakeShuttleVisible();
			DoAnimationForObject("RightDownward", "Sebastian");
			
			
		}
		else 
		{
			MakeShuttleVisible();
			DoAnimationForObject("LeftDownward","Sebastian");
		}
		// Zandt is hidden after the first visit, which DialogueWithZandt marks with
		// notFirstTimeGH.
		if (GetFlag("notFirstTimeGH"))
		{
			MakeInvisible("Zandt", true);
		}	
		// An opened cabin door becomes an exit to level 10, matching the entry point used for
		// lastRoom 10.
		if (GetFlag("santDoorOpened"))
		{
			MakeVisible ("Cabin Door");
			ActivateExitToLevel("Cabin Door", 10);
			ChangeTagOfObject("Cabin Door", "ExitTag");
		}	
		// Coming back from the board room (37), Nelly faces up toward the board; every other entry
		// ends facing right-downward.
		if (lastRoom == 37)
		{
		QueueAnimationForProtagonist("Upward");
		}
		else
		{
		QueueAnimationForProtagonist("RightDownward");
		}	
		if (GetFlag("DirtIsInvisible"))
		{
			MakeVisible("Board");
		}
	}
	public override void RoomLoad()
	{
		if (rehab)
		{
			QueueBlockTouchEvent();
			MoveNellyToPosition(new Vector3(1.52f, -4.46f, 21.99f));
			QueueMoveCamera(new Vector3(4.95f, -0.18f, 2f));
			QueueWait(2.0f);
			QueueAnimationWithNameForObjectName("Interact", "Rehab");
			QueueWait(2.2f);
			QueueDisplayStringWithNumber(3420);
			QueueAnimationForProtagonist("RightDownward");
			QueueWait(0.5f);
			QueueDisplayStringWithNumber(3421);
			QueueDisplayStringWithNumber(3422);
			QueueDisplayStringWithNumber(3423);
			QueueDisplayStringWithNumber(3424);
			QueueDisplayStringWithNumber(3425);
			QueueDisplayStringWithNumber(3426);
			QueueDisplayStringWithNumber(3427);
			QueueDisplayStringWithNumber(3428);
			QueueDisplayStringWithNumber(3429);
			QueueDisplayStringWithNumber(3430);
			QueueDisplayStringWithNumber(3431);
			QueueLevelLoad(15);
		}	
		else if (moveNelly)
		{
			MoveNelly();
		}
	}
	
	/// <summary>
	/// Only the first visit starts the Zandt dialogue; later visits just turn Nelly and unblock the
	/// touches blocked in Start.
	/// </summary>
	void DialogueWithZandt()
	{
		MoveNellyToPosition(new Vector3(-9.63f, -4.16f, 21.99f));
		if (!GetFlag("notFirstTimeGH"))
		{
			QueueAnimationForProtagonist("RightUpward");
			QueueUnblockTouchEvent();
			QueueDoDialogue("9: Groat Harbour", 0);
			SetFlag("notFirstTimeGH", true);
		}
		else
		{
			QueueAnimationForProtagonist("RightDownward");
			QueueUnblockTouchEvent();
		}
	}
	/// <summary>
	/// Shows the shuttle parked with its door open, restarts its repeating motion, and records
	/// shuttleHere.
	/// </summary>
	void MakeShuttleVisible()
	{
		MakeVisible ("ShuttleWheel");
		MakeVisible ("Shuttle");
		MakeInvisible("ShuttleDoorClosed", true);
		MakeVisible ("ShuttleDoorOpen");
		GameObject shobj = theCalls.GameObjectFind("ShuttleObject");
		if (shobj)
		{
			FunAnimator fa = shobj.GetComponent<FunAnimator>();
			if (fa != null)
			{
				fa.RepeatRepeatMove();
			}
		}
		SetFlag ("shuttleHere", true);
	}
	void MoveNelly()
	{
		MoveNellyToPosition(new Vector3 (4.69f, -2.42f, 21.99f));
		QueueUnblockTouchEvent();
	}
	/// <summary>
	/// Remembers which side the camera was last sent to, so each crossing of x = -0.8 triggers only
	/// one pan.
	/// </summary>
	bool stuckRight;
	private MoveObject theNellyMover;
	private CameraController theCamCon;
	private GameObject theRigidBody;
	private RBScript theRBS;
	public override void Update()
	{
		base.Update();
		if (theNellyMover == null)
		{
			theNellyMover = theCalls.GetNellyMover();
		}
		if (theCamCon == null)
		{
			theCamCon = gameObject.GetComponent<CameraController>();
		}
		// Example: entering from room 10 at x = 0.52 sets stuckRight on the first frame and pans
		// to the right view at x 4.95. Walking back to x = -1 pans to the left view at -4.8.
		if (theNellyMover != null)
		{
			float x = theNellyMover.GetPosition().x;
			if (!stuckRight && x > -0.8f)
			{
				stuckRight = true;
				if (theRigidBody == null)
				{
					// CameraRB and its RBScript are looked up once and then cached.
					theRigidBody = GameObject.Find("CameraRB");
				}	
				if (theRigidBody)
				{
					if (theRBS == null)
					{
						theRBS = theRigidBody.GetComponent<RBScript>();
					}	
					if (theRBS)
					{
						// Horizontal camera movement is enabled only for this pan and disabled
						// again after the move; goToNelly is cleared before the move starts.
						theRBS.EnableHorizontalMovement();
						theRBS.goToNelly = false;
						theRBS.MoveRBToPosition(new Vector3(4.95f, -0.02f, 2f), false);
						theRBS.DisableHorizontalMovementAfterMovement();
					}
					Invoke ("TurnSebRight", 1.5f); 
				}
			}
			if (stuckRight && x <= -0.8f)
			{
				stuckRight = false;
				if (theRigidBody == null)
				{
					theRigidBody = GameObject.Find("CameraRB");
				}	
				if (theRigidBody)
				{
					if (theRBS == null)
					{
						theRBS = theRigidBody.GetComponent<RBScript>();
					}	
					if (theRBS)
					{
						theRBS.EnableHorizontalMovement();
						theRBS.goToNelly = false;
						theRBS.MoveRBToPosition(new Vector3(-4.8f, -0.02f, 2f), false);
						theRBS.DisableHorizontalMovementAfterMovement();
					}
					Invoke ("TurnSebLeft", 1.5f); 
				}
			}	
		}
		
	}
	/// <summary>
	/// Checks Nelly's side again when called, so walking back across the line within 1.5 s leaves
	/// Sebastian unchanged. At exactly x = -0.8, neither turn applies.
	/// </summary>
	void TurnSebRight()
	{
		if (theNellyMover)
		{
			if (theNellyMover.GetPosition().x > -0.8f)
			{
				DoAnimationForObject("RightDownward", "Sebastian");
				theCalls.ChangeSpeechBubbleActiveSide("Right", "Sebastian");
			}
		}
	}
	void TurnSebLeft()
	{
		if (theNellyMover)
		{
			if (theNellyMover.GetPosition().x < -0.8f)
			{
				DoAnimationForObject("LeftDownward", "Sebastian");
				theCalls.ChangeSpeechBubbleActiveSide("Left", "Sebastian");
			}
		}
	}
}
