/*
 * Builds the cabin from saved flags when the room loads, then watches the protagonist's position
 * every frame. Start restores the door, the window, the mess, the boards and the stool, and places
 * the protagonist according to the previous room. RoomFirstLoad plays the first-visit sequence.
 * Update lifts the floorboard while the protagonist stands on a small area and lowers it when they
 * step off. It stops checking once both movedStool and clearedMess are true. These two public
 * fields copy their flags, so CabinFloorboard2Script can set movedStool directly without reloading
 * the room.
 */
using UnityEngine;

public class CabinBG : BackgroundClassInteractive {

	private void Start() {
		// theCalls is looked up from the object tagged PersistentTag when it is still unset,
		// because the door lookup below needs it.
		if (theCalls==null) {
			if (persist==null) {
				persist = GameObject.FindGameObjectWithTag("PersistentTag");
			}
			if (persist) {
				theCalls = persist.GetComponent<FunctionCalls>();
			}
			
		}

		if (GetFlag("doorOpen")) {
			GameObject doorObj = theCalls.GameObjectFind("Door");
			if (doorObj != null) {
				doorObj.GetComponent<Renderer>().enabled = false;
			}
		}

		// previousRoom picks the entry spot: 0x02 and 0x23 each get their own position, size and
		// facing. Any other room only shows the window.
		int prevRoom = theAppInfos.GetSetting("previousRoom");
		bool beenInCabin = GetFlag("beenInCabin");
		if (beenInCabin) {
			if (prevRoom==0x02) {
				// came from room 2
				MakeVisible("Window");
				BeamAndResetNellyToPositionWithSize(new Vector3(-1.01f,-4.12f,21.99f),0.75f);
				QueueAnimationForProtagonist("RightDownward");
			} else if (prevRoom==0x23) {
				// came from room 0x23		
				MakeVisible("Window");
				BeamAndResetNellyToPositionWithSize(new Vector3(1.17f,-4.55f,21.99f),0.82f);
				QueueAnimationForProtagonist("RightUpward");
			} else {
				MakeVisible("Window");
			}
		} else {
			// On a first visit the Window is not shown here; RoomFirstLoad queues it together with
			// the slam sound.
			DoAnimationForObject("Upward","Nelly");
			QueueAnimationForProtagonist("DisplaySpecialItem");
		}

		if (GetFlag("clearedMess")) {
			clearedMess=true;
			EnableCollider("Stool");
			EnableCollider("Logbook");
			EnableCollider("Desk");
			MakeVisible("FloorboardRightUp");
		} else {
			clearedMess=false;
			MakeVisible ("Mess");
			MakeVisible ("More Mess");
		}

		if (!GetFlag("knowsRightShip")) {
			MakeInvisible("BoardsOnBoard",true);
		}

		// A moved stool goes back to its fixed spot and the right board is hidden. Unless
		// boardBack is set, the left board is shown open.
		if (GetFlag("movedStool")) {
			movedStool=true;
			MakeInvisible("FloorboardRightUp",true);
			if (!GetFlag("boardBack")) {
				MakeVisible("FloorboardLeftOpen");
				MakeInvisible("FloorboardLeftNormal",true);
				MakeInvisible("FloorboardLeftUnlocked",true);
			}
			GameObject stoolObj=(theCalls.GameObjectFind("Stool"));
			if (stoolObj!=null) {
				MoveObject mo = stoolObj.GetComponent<MoveObject>();
				if (mo != null) {
					mo.MakeVisible();
					mo.SetTargetPosition(new Vector3(1.99f, -4.2f , 21.99f),true);
					mo.Unsuspend();
				}
			}
		}	

		// Until nellyMO is set, nelPos stays at zero and Update skips the floorboard check.
		nellyMO = GetNellyMover();
	}

	public bool movedStool;
	public bool clearedMess;
	MoveObject nellyMO;

	/// <summary>
	/// beenInCabin is set at once and not queued, so any later Start takes the returning-visitor
	/// branch.
	/// </summary>
	public override void RoomFirstLoad() {
		FunAnimator myCamFunAnimator= Camera.main.GetComponent<FunAnimator>();
		myCamFunAnimator.RepeatRepeatMove();
		QueueBlockTouchEvent();
		QueueWait(0.5f);
		QueueMakeVisibleByName("Window");
		QueueDoSoundEffect("window_slam");
		QueueWait(1.0f);
		QueueAnimationForProtagonist("Downward");
		QueueWait(0.2f);
		QueueDisplayStringWithNumber(3246);
		QueueUnblockTouchEvent();
		SetFlag("beenInCabin",true);
	}

	/// <summary>
	/// A value of Vector3.zero means no position has been read yet.
	/// </summary>
	Vector3 nelPos=Vector3.zero;
	/// <summary>
	/// clicking is true while the board is shown lifted, so lifting and lowering each fire only
	/// once per entry into the area and once per exit.
	/// </summary>
	bool clicking;

	public override void Update() {
		base.Update ();
		if (movedStool && clearedMess) {
			return;
		}
		if (nellyMO!=null) {
			nelPos = nellyMO.GetPosition();
		}

		// The check runs only when no inventory item is active and gettingStool is false, so
		// CabinStoolScript can lower the board itself while fetching the stool.
		if (!movedStool
			&& nelPos!=Vector3.zero
		    && (GetActiveInventory().Equals(string.Empty))  
		    && (GetFlag("gettingStool")==false)
		   ) {
			// The area is x > 1.38 with y between -4.81 and -4.36. For example, (1.5, -4.5) lifts
			// the board and (1.2, -4.5) lowers it.
			if ((nelPos.x>1.38f)&&(nelPos.y>-4.81f)&&(nelPos.y<-4.36f)) {
				if (!clicking) { LiftFloorboard(); }
			} else {
				if (clicking) { UnliftFloorboard(); }
			}
		}
	}

	private void LiftFloorboard() {
		MakeInvisible("FloorboardRightUp",true);
		MakeVisible("FloorboardLeftUnlocked");
		MakeInvisible("FloorboardLeftNormal",true);
		DoSound("bump");
		SetFlag("BoardDownVisible",true);
		SetFlag("BoardUpVisible",true);
		clicking=true;
	}

	/// <summary>
	/// Undoes LiftFloorboard: the same objects get the opposite visibility and both flags become
	/// false.
	/// </summary>
	public void UnliftFloorboard() {
		MakeVisible("FloorboardRightUp");
		MakeInvisible("FloorboardLeftUnlocked",true);
		MakeVisible("FloorboardLeftNormal");
		DoSound("bump");
		SetFlag("BoardDownVisible",false);
		SetFlag("BoardUpVisible",false);
		clicking=false;
	}
}
