using UnityEngine;

/// <summary>
/// Background controller for the office. Start reads and resets the puzzle flags, decides which
/// scene objects appear (door, chains, candles, Shaw, coins, amputation models), and stores in
/// private bools which cutscene RoomLoad should queue. RoomLoad queues that cutscene. While the
/// wind puzzle is on and the game is not winnable, RoomLoad also queues InvokeCloseDoor. That
/// method arms a 2.5-second delay, after which InvokeCloseDoor2 rechecks the room and queues a
/// warning, BlowOutCandle and CloseTheDoor. RoomLoad depends entirely on the bools Start sets.
/// </summary>
public class VanZandtOfficeBG : BackgroundClassInteractive {

	/// <summary>
	/// Walk targets used by Start, RoomLoad and VanZandtOfficeAmputationScript. inFrontOfVZ holds
	/// the same value as that script's fallback destination.
	/// </summary>
	public Vector3 inFrontOfVZ = new Vector3(0.1f, -5.18f, 21.0f);
	public Vector3 inFrontOfAmp = new Vector3(1.19f, -4.42f, 21.0f);
	public Vector3 middleOfRoom = new Vector3(-1.466149f, -4.452051f, 22.0f);

    /// <summary>
    /// These four one-shot cutscene choices are set in Start and read only in RoomLoad.
    /// </summary>
    private bool doGameAgainstZandtWon = false;
    private bool doGameAgainstZandtLost = false;
    private bool doTalkAboutZandtsVigilance = false;
    private bool doJustReturnedFromExaminingGame = false;
    /// <summary>
    /// When true, InvokeCloseDoor2 clears the door timer instead of queuing the blow-out, and
    /// BlowOutCandle does nothing.
    /// </summary>
    public bool stopDoorTimer = false;
    
    /// <summary>
    /// True when Melly's game is won but Zandt's is not. It enables the candle animations and the
    /// door-timer cutscenes.
    /// </summary>
    private bool vzWindPuzzleOn = false;
	/// <summary>
	/// True when the room is entered from the amputation hotspot, so the protagonist is placed in
	/// front of the game instead of in front of Zandt.
	/// </summary>
	private bool goToAmp = false;
	/// <summary>
	/// True when both games are won. The door is then shown closed but keeps its exit tag, and the
	/// door timer cannot arm.
	/// </summary>
	private bool gameWon = false;
	
	/// <summary>
	/// The door light is looked up on first need and cached.
	/// </summary>
	private GameObject pld = null;
	
	private GameObject zandtGO = null;
	/// <summary>
	/// Assigned only when "gameMellyWon" is true. All three door-timer methods treat null as "the
	/// timer cannot run".
	/// </summary>
	private AnimationPicker leftCandleAni = null;

	void Start()
	{
		// These flags are read before they are cleared further down, so the branch for returning
		// from level 38 can still use them.
		bool justChangedAmpSwitch = GetFlag("justChangedAmpSwitch");
		bool justExaminedGame = GetFlag("justExaminedGame");
		
		// Reset on every entry. The amputation hotspot sets it to true only right before loading
		// level 38 with the candle lit.
		SetFlag("vanZandtDistracted",false);

		if (GetFlag("examiningAmputation") || GetFlag("examiningAndWinning"))
			goToAmp = true;

		SetFlag("lightingCandle",false);
		SetFlag("doorTimer",false);

		// Level 38 is the one the amputation hotspot loads, so this branch handles returning from
		// the game. Every branch faces the protagonist up-right and beams her to the game (size
		// 0.81) or to Zandt (size 0.87).
		if (ObjectInteractive.theAppInfos.GetSetting("previousRoom") == 38)
		{
			// A win needs both flags. It records the persistent "gameZandtWon" and blocks touch
			// here; the unblock queued at the end of RoomLoad lifts it again.
			if (GetFlag("gameWinnable") && GetFlag("gameAgainstVanZandtWon"))
			{
				theCalls.BlockTouchEvents();
				SetFlag("gameZandtWon", true);
				doGameAgainstZandtWon = true;
				DoAnimationForObject("RightUpward", "Nelly");
				if (goToAmp) BeamAndResetNellyToPositionWithSize(inFrontOfAmp, 0.81f);
				else BeamAndResetNellyToPositionWithSize(inFrontOfVZ, 0.87f);	
			} 
            else if (!justChangedAmpSwitch && !justExaminedGame && !GetFlag("gameAgainstVanZandtEven"))
            {
                doGameAgainstZandtLost = true;
                DoAnimationForObject("RightUpward", "Nelly");
                if (goToAmp)
                    BeamAndResetNellyToPositionWithSize(inFrontOfAmp, 0.81f);
                else
                    BeamAndResetNellyToPositionWithSize(inFrontOfVZ, 0.87f);
            }
            else
            {
                DoAnimationForObject("RightUpward", "Nelly");
                if (goToAmp) BeamAndResetNellyToPositionWithSize(inFrontOfAmp, 0.81f);
                else BeamAndResetNellyToPositionWithSize(inFrontOfVZ, 0.87f);
            }
        } 

		// The first return after examining the game plays the vigilance lines once, marked by
		// "talkedAboutEyes". Later returns take the shorter path.
		if (justExaminedGame)
		{
			if (!GetFlag("talkedAboutEyes"))
			{
				SetFlag("talkedAboutEyes",true);
				doTalkAboutZandtsVigilance = true;
			}
			else
			{
				doJustReturnedFromExaminingGame = true;
			}
		}

		// Clearing these one-shot flags keeps the next entry from being treated as a return.
		SetFlag("justChangedAmpSwitch",false);
		SetFlag("justExaminedGame",false);
		SetFlag("examiningAmputation",false);

		//these are states to manage what happens in room in regards to later lairification
		bool mellyWon = GetFlag("gameMellyWon");
		bool zandtWon = GetFlag("gameZandtWon");
		bool vzAmputationTaken = GetFlag ("CollectedVZAmputation");

		// With Melly won and Zandt not, vzWindPuzzleOn is true and gameWon false. With both won,
		// vzWindPuzzleOn is false and gameWon true.
		vzWindPuzzleOn = mellyWon && !zandtWon;
		gameWon = mellyWon && zandtWon;

		if (gameWon)
		{
			SetFlag("doorVisible",true);
		}

        // The smashed model takes priority over the intact one, and neither shows once the item
        // has been collected.
        if (!vzAmputationTaken)
        {
            if (GetFlag("vzampsmashed"))
            {
                MakeVisible("AmputationSmashed");
            }
            else if (mellyWon && GetFlag("gameZandtPlayed"))
            {
                MakeVisible("Amputation");
            }
        }

		// While the door is closed, the closed model shows and the door light is turned off. Exit
		// is retagged as a non-exit only while gameWon is false.
		if (GetFlag("doorVisible"))
		{
			MakeVisible("Closed Door");
			if (!gameWon)
				MakeNonExit();
			MakeInvisible("OpenDoor");
			if (!pld)
			{
				pld = theCalls.GameObjectFind("PointLightDoor");
			}
			if (pld)
			{
				pld.GetComponent<Light>().enabled = false;
			}
		}
		else
		{
			// An open door during the wind puzzle puts both candles in their Interact state. That
			// is the state InvokeCloseDoor checks on LeftCandle before arming.
			if (vzWindPuzzleOn)
			{
                DoAnimationForObject("Interact","Candle");
                DoAnimationForObject("Interact", "LeftCandle");
			}
		}

		// "rescueCandles" shows Shaw and the coin piles from "coinsFloor": 3 or more shows CoinsA,
		// and exactly 6 also shows CoinsB, each unless already collected. For example, with
		// coinsFloor 6 and "coinsACollected" set, only CoinsB shows.
		if (GetFlag("rescueCandles"))
		{
			MakeVisible("Shaw");
			MakeVisible("ShawSword");
			MakeVisible("Coinage");
			if (!GetFlag("Lairification1"))
			{
				SetFlag("Lairification1",true);
			}
			int coinsCurrent = GetValueForSetting("coinsFloor");
			if (coinsCurrent > 0 && !GetFlag("coinsCollected"))
			{
				if (coinsCurrent >= 3 && !GetFlag("coinsACollected"))
				{
					MakeVisible("CoinsA");
					GameObject coinsAGO = theCalls.GameObjectFind("CoinsA");
					if (coinsAGO)
					{
						VanZandtOfficeCoinsScript coinsAScript = coinsAGO.GetComponent<VanZandtOfficeCoinsScript>();
						if (coinsAScript)
						{
							// The piles are drawn in front of the protagonist until picked up;
							// VanZandtOfficeCoinsScript.Collect puts them back on "NellyLayer".
							coinsAScript.SetSortingLayerName("InFrontOfNelly");
						}
					}
					Animate("CoinsA", "ModifiedInteract", false);
				}
				if (coinsCurrent == 6 && !GetFlag("coinsBCollected"))
				{
					MakeVisible("CoinsB");
					GameObject coinsBGO = theCalls.GameObjectFind("CoinsB");
					if (coinsBGO)
					{
						VanZandtOfficeCoinsScript coinsBScript = coinsBGO.GetComponent<VanZandtOfficeCoinsScript>();
						if (coinsBScript)
						{
							coinsBScript.SetSortingLayerName("InFrontOfNelly");
						}
					}
					Animate("CoinsB", "ModifiedInteract", false);
				}
			}
		}
		else
		{
			MakeInvisible("Shaw");
			MakeInvisible("ShawSword");
			MakeInvisible("Coinage");
		}

		// Melly's win forces both lairification stages on and caches the left candle's animator
		// for the door timer.
		if (mellyWon)
		{
			SetFlag("Lairification1",true);
			SetFlag("Lairification2",true);

			GameObject leftCandle = theCalls.GameObjectFind("LeftCandle");
			if (leftCandle)
				leftCandleAni = leftCandle.GetComponent<AnimationPicker>();
		}
		
		// Once set, the flags reapply their scene changes on every entry.
		if (GetFlag("Lairification1")) Lairification1();
		if (GetFlag("Lairification2")) Lairification2();

		SetFlag("beenVZOffice",true);
		theCalls.BlockTouchEvents();
	}

	public void Lairification1()
	{
		SetFlag("Lairification1",true);
		MakeVisible("Chain1");
		MakeVisible("Chain2");
		MakeVisible("Chain3");
		MakeVisible("Chain4");
		MakeVisible("Chain5");
	}

	public void Lairification2()
	{
		SetFlag("candlesHere",true);
		SetFlag("Lairification2",true);

		MakeVisible("Candle");
		MakeVisible("LeftCandle");
		MakeVisible("CandleWB1");
		MakeVisible("CandleWB2");
		MakeVisible("CandleWB1");
		MakeVisible("CandleWB2");
	}

	public void InvokeCloseDoor()
	{
		// Arms only once: the doorTimer flag stops a second Invoke while one is pending. Arming
		// also needs the left candle in its Interact state and the games not both won.
		if (!GetFlag("doorTimer") && leftCandleAni != null && leftCandleAni.GetActiveState() == AnimationPicker.AnimState.Interact && !gameWon)
		{
			SetFlag("doorTimer", true);
			Invoke ("InvokeCloseDoor2", 2.5f);
		}
	}
	
	public void InvokeCloseDoor2()
	{
		// The warning line, blow-out and close are queued only if nothing interrupted the delay;
		// otherwise the timer is cleared so it can be armed again.
		if (!stopDoorTimer && theGui && theGui.GetActiveMode() == Gui.activeMode.Nothing && !GetFlag("doorVisible") && leftCandleAni != null && leftCandleAni.GetActiveState() == AnimationPicker.AnimState.Interact)
		{
			bool zandtPokeout = true;

			// Zandt pokes out unless the protagonist stands where x is at least -2.0 and y at most
			// -2.4. At inFrontOfVZ (0.1, -5.18) and at middleOfRoom (-1.47, -4.45) he stays in.
			// With no mover found, he pokes out.
			MoveObject nm = GetNellyMover();
			if (nm)
			{
				if (nm.GetPosition().x < -2.0f || nm.GetPosition().y > -2.4f) 
				{
					zandtPokeout = true;
				}
				else
				{
					zandtPokeout = false;
				}
			}

			QueueBlockTouchEvent();
			if (zandtPokeout)
			{
				QueueAnimationWithNameForObjectName("ModifiedIdle", "Zandt");
				QueueWait(0.2f);
				QueueAnimationWithNameForObjectName("Talk", "Zandt");
				QueueWait(0.5f);
			}
			QueueDisplayStringWithNumber(3577);
			if (zandtPokeout)
			{
				QueueWait(0.2f);
				QueueAnimationWithNameForObjectName("SecondModifiedIdle", "Zandt");
			}
			QueueUnblockTouchEvent();

			// The blow-out and the close run from the queue after the warning line, so each of
			// them checks the room state again when it runs.
			QueueBlockTouchEvent();
			QueueInvokeInThisObject("BlowOutCandle");
			QueueWait(1.0f);
			QueueInvokeInThisObject("CloseTheDoor");
			QueueUnblockTouchEvent();
		}
		else
		{
			SetFlag("doorTimer", false);
		}
	}

	public void BlowOutCandle()
	{
		// Runs only if the door timer was not stopped, no GUI mode is active and the left candle
		// is still in Interact. It then asks Zandt's script to turn off the candle and records
		// "learnedDoor".
		if (!stopDoorTimer)
		{
			if (theGui && theGui.GetActiveMode() == Gui.activeMode.Nothing)
			{
				
				if (leftCandleAni != null && leftCandleAni.GetActiveState() == AnimationPicker.AnimState.Interact)
				{
					if (!zandtGO)
					{
						zandtGO = theCalls.GameObjectFind("Zandt");
					}
					if (zandtGO != null)
					{
						VanZandtOfficeVanZandtScript zandtScript = zandtGO.GetComponent<VanZandtOfficeVanZandtScript>();
						zandtScript.TurnOffCandle();
					}
					SetFlag("learnedDoor",true);
				}
			}
		}
	}

	public void CloseTheDoor()
	{
		// The door closes only once. doorTimer is cleared in both branches, so the timer state
		// never stays stuck on.
		if (!GetFlag("doorVisible"))
		{
			MakeVisible("Closed Door");
			MakeInvisible("OpenDoor");
			DoSound("door_slam", "Exit");
			SetFlag("doorVisible",true);
			SetFlag("doorTimer",false);
			// Retagging Exit turns it from an exit into an ordinary interactive object; MakeExit
			// restores "ExitTag".
			theCalls.ChangeTagOfObject("Exit", "InteractiveObjectTag");
			if (!pld)
			{
				pld = theCalls.GameObjectFind("PointLightDoor");
			}
			if (pld)
			{
				pld.GetComponent<Light>().enabled = false;
			}
		}
		else
		{
			SetFlag("doorTimer",false);
		}
	}
	
	private void MakeNonExit()
	{
		theCalls.ChangeTagOfObject("Exit", "InteractiveObjectTag");
	}

	private void MakeExit()
	{
		theCalls.ChangeTagOfObject("Exit", "ExitTag");
	}

	/// <summary>
	/// Everything queued here sits between a touch block and the final unblock.
	/// </summary>
	public override void RoomLoad() 
	{
		QueueBlockTouchEvent();

		bool firstTimeDoorDone = GetFlag("firstTimeDoorDone");

        // firstTimeDoorDone is false inside this branch, so the inner test reduces to
        // !vzWindPuzzleOn. A plain first entry outside the wind puzzle walks the protagonist to
        // the middle of the room.
        if (!doGameAgainstZandtWon && !doGameAgainstZandtLost && !doTalkAboutZandtsVigilance && !doJustReturnedFromExaminingGame && !goToAmp && !firstTimeDoorDone)
        {
            if (!vzWindPuzzleOn || firstTimeDoorDone)
            {
                MoveNellyToPosition(middleOfRoom);
                QueueAnimationForProtagonist("RightDownward");
            }
        }

        // The win cutscene takes precedence. The other cutscenes play only while the wind puzzle
        // is on.
        if (doGameAgainstZandtWon)
        {
            if (goToAmp) 
                MoveNellyToPosition(inFrontOfAmp);
            else 
                MoveNellyToPosition(inFrontOfVZ);
            QueueAnimationForProtagonist("RightUpward");
            QueueDisplayStringWithNumber(1000);
            QueueDisplayStringWithNumber(3605);
            QueueDisplayStringWithNumber(3606);
            QueueDisplayStringWithNumber(3607);
            QueueAnimationWithNameForObjectName("SecondModifiedInteract", "Zandt");
        }
        else if (vzWindPuzzleOn)
        {
            if (doGameAgainstZandtLost)
            {
                if (goToAmp)
                    MoveNellyToPosition(inFrontOfAmp);
                else
                    MoveNellyToPosition(inFrontOfVZ);
                QueueAnimationForProtagonist("RightUpward");
                QueueDisplayStringWithNumber(998);
                QueueAnimationForProtagonist("Downward");
                QueueDisplayStringWithNumber(999);

                QueueDisplayStringWithNumber(4977);
                QueueDisplayStringWithNumber(4978);
                QueueWait(0.5f);               
            }
            else if (doTalkAboutZandtsVigilance)
            {
                QueueBlockTouchEvent();
                MoveNellyToPosition(inFrontOfVZ);
                QueueAnimationForProtagonist("Downward");
                QueueDisplayStringWithNumber(4977);
                QueueDisplayStringWithNumber(4978);
                QueueDisplayStringWithNumber(4979);
                QueueDisplayStringWithNumber(4980);
            }
            else if (doJustReturnedFromExaminingGame)
            {
                QueueBlockTouchEvent();
                if (goToAmp)
                    MoveNellyToPosition(inFrontOfAmp);
                else
                    MoveNellyToPosition(inFrontOfVZ);
                if (!GetFlag("gameWinnable"))
                {
                    QueueAnimationForProtagonist("Downward");
                    QueueDisplayStringWithNumber(4977);
                    QueueDisplayStringWithNumber(4978);
                }
                else
                {
                    QueueAnimationForProtagonist("RightUpward");
                }                
            }

            // While the game is not winnable and the door is open, Zandt shouts once (recorded in
            // "zandtShouted"). InvokeCloseDoor is then queued to try arming the timer.
            if (!GetFlag("gameWinnable") && !GetFlag("doorVisible"))
            {
                if (!GetFlag("zandtShouted"))
                {
                    QueueAnimationWithNameForObjectName("ModifiedIdle", "Zandt");
                    QueueWait(0.2f);
                    QueueAnimationWithNameForObjectName("Talk", "Zandt");
                    QueueWait(0.5f);
                    QueueDisplayStringWithNumber(3576);
                    QueueWait(0.2f);
                    QueueAnimationWithNameForObjectName("SecondModifiedIdle", "Zandt");
                    QueueSetFlag("zandtShouted", true);
                }
                QueueInvokeInThisObject("InvokeCloseDoor");
            }
        }
        QueueUnblockTouchEvent();
    }
}
