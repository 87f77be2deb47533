/// <summary>
/// Sets up the quartermaster room on start. It makes HideTag objects transparent and restores
/// visibility from flags and the scope setting. A return from room 38 replays the outcome of the
/// Melly game. Otherwise, while the alarm conditions hold, it begins an alarm sequence and sets the
/// move field. RoomLoad reads move to walk Nelly to the scope, hide the coaster and switch the
/// alarm off.
/// </summary>
public class QuartermasterBG : BackgroundClassInteractive
{	
	/// <summary>
	/// Set only by the alarm branch of Start, so RoomLoad does nothing unless Start has set it
	/// first.
	/// </summary>
	private bool move = false;
	
	private void TurnOffLenses()
	{
		// Renderers are enabled but given zero alpha, so tagged objects stay rendered yet cannot
		// be seen; the go and r checks skip destroyed objects and those without a renderer.
		UnityEngine.GameObject[] goa = UnityEngine.GameObject.FindGameObjectsWithTag("HideTag");
		foreach (UnityEngine.GameObject go in goa)
		{
			if (go) 
			{
				UnityEngine.Renderer r = go.GetComponent<UnityEngine.Renderer>();
				if(r)
				{
					r.enabled = true;
					r.material.color = new UnityEngine.Color(1f, 1f, 1f, 0f);
				}
			}
		}
	}

	private	void	Start() 
	{
		TurnOffLenses();
		
		// The amputation stays hidden once either Melly game flag records a win.
		if(GetFlag("amputationVisible") && !GetFlag("gameMellyWon") && !GetFlag("gameAgainstMellyWon"))
			MakeVisible("Amputation");
		
		if(GetFlag("gotSword"))
			MakeInvisible("Rapier",true);
		
	   	// On the first visit only, the scope starts holding the Lens; after that its state is read
	   	// back from the settings string.
	   	if(!GetFlag("notFirstVisitQuarterMaster"))
		{
			SetFlag("notFirstVisitQuarterMaster",true);
			SetSettingsString("scope","Lens");	
			
		}
		
		//	Make sure telescope viewing is maintained
		string st = GetSettingsString("scope");
		// Lens or any other value leaves the scene's default visibility unchanged.
		if(st.Equals("Empty"))
		{
			MakeInvisible("Lens", true);
		}
		else if(st.Equals("Tug") || st.Equals("Dreadnought"))
		{
			MakeInvisible("Lens", true);
			MakeVisible("Coaster");
		}
		
		if(theAppInfos.GetSetting("previousRoom") == 38)
		{
			// Nelly is placed directly instead of walked, so she is already standing at the game
			// spot when the outcome lines play.
			BeamAndResetNellyToPositionWithSize(new UnityEngine.Vector3(-2.82f,-4.388624f,21.99f), 0.7f);
			DoAnimationForObject("LeftDownward", "Nelly");
			
			QueueAnimationWithNameForObjectName("SecondModifiedAppear", "Sebastian");
			QueueWait(0.1f);
			QueueAnimationWithNameForObjectName("LeftDownward", "Sebastian");
			
			
			
			// justExaminedGame suppresses the outcome for a single return and is cleared here, so
			// the next return shows it.
			if(!GetFlag("justExaminedGame"))
			{
				if(GetFlag("gameAgainstMellyWon"))
				{
					// gameMellyWon is set at once while clearing gameAgainstMellyWon is queued;
					// the amputation check above then keeps it hidden on later visits.
					SetFlag("gameMellyWon", true);
					theCalls.BlockTouchEvents();
					QueueSetFlag("gameAgainstMellyWon", false);
					QueueWait(1.5f);
					QueueDisplayStringWithNumber(957,0.0F);
					QueueDisplayStringWithNumber(958,0.0F);
					QueueWait(0.5f);
					QueueAnimationForProtagonist("Downward");
					QueueDisplayStringWithNumber(959,0.0F);
					QueueWait(0.1f);
					QueueDisplayStringWithNumber(960,0.0F);
					QueueUnblockTouchEvent();
					// The achievement is queued only when noOfMellyPlays is exactly 1.
					if(GetValueForSetting("noOfMellyPlays") == 1)
						QueueReportAchievement("Great Gamer of the Sea");
					
				}
				else if(GetFlag("gameAgainstMellyEven"))
				{
					theCalls.BlockTouchEvents();
					QueueWait(1.5f);
					QueueDisplayStringWithNumber(4871,0.0F);
					QueueDisplayStringWithNumber(4872,0.0F);
					QueueWait(0.5f);
					QueueAnimationForProtagonist("Downward");
					QueueDisplayStringWithNumber(4873,0.0F);
					
					// Cleared immediately, so only this return shows the draw lines.
					SetFlag("gameAgainstMellyEven", false);
					QueueUnblockTouchEvent();
				}
				else
				{
					QueueDoDialogue("dMelly_root", 21);
				}
			}
			else
				SetFlag("justExaminedGame", false);
			
		}
		else
		{
			QueueAnimationWithNameForObjectName("SecondModifiedAppear", "Sebastian");
			QueueWait(0.1f);
			QueueAnimationWithNameForObjectName("LeftDownward", "Sebastian");
			// Touch stays blocked after these lines; RoomLoad continues the sequence and unblocks
			// it.
			if(GetFlag("gotSword") && GetFlag("underAttack") && !GetFlag("turnedOffAlarm"))
			{
				QueueBlockTouchEvent();
				QueueDisplayStringWithNumber(3519,0.0F);
				QueueDisplayStringWithNumber(3520,0.0F);
				QueueDisplayStringWithNumber(3521,0.0F);
				move = true;
			}
		}
	}
	
	public void TurnOffAlarm()
	{
		DeactivateAlarmLights();
	}
	
	public override void RoomLoad()
	{
		if(move)
		{
			MoveNellyToPosition(new UnityEngine.Vector3(-6.74f,-4.39f,21.99f));
			QueueWait(0.5f);
			QueueAnimationForProtagonist("Downward");
			QueueDisplayStringWithNumber(3522,0.0F);
			QueueHalflongInteractAnimation();
			QueueMakeInvisibleByName("Coaster");
			QueueUnblockTouchEvent();
			// The scope setting and turnedOffAlarm change at once, while hiding the coaster and
			// TurnOffAlarm run later from the queue.
			SetSettingsString("scope", "Empty");
			SetFlag("turnedOffAlarm", true);
			QueueInvokeInThisObject("TurnOffAlarm");
		}
	}
}
