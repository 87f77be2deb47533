/*
 * Runs the race room. Start picks the score board for the system language, looks up four slider
 * heads, and on the first visit starts the race as a video. After a video, AfterMovie animates the
 * announcer and starts the sliders; a race without video does the same through the timed Invoke
 * calls in DoRace. MoveSliders moves each head to its finish over a time chosen by race flags,
 * picks the winner from the same flags, and schedules ReadWinner and Rewind. RoomLoad and
 * AfterMovie share roomLoaded and move so the walk to the track is queued by whichever runs
 * second, except in the winning case, where only RoomLoad can queue it.
 */
using UnityEngine;
using UnityEngine.UI;

public class RacesBG : BackgroundClassInteractive 
{
	private MoveObject fouHead;
	private MoveObject cavendishHead;
	private MoveObject habernaraHead;
	private MoveObject woeHead;

	private string winner;
	/// <summary>
	/// Set by AfterMovie when it does not queue the walk itself; RoomLoad then queues the walk
	/// together with the input unblock.
	/// </summary>
	private bool move;
	private bool racing;
	/// <summary>
	/// Set by RoomLoad; AfterMovie reads it to tell whether RoomLoad has already run.
	/// </summary>
	private bool roomLoaded;
	private bool mobile;
	/// <summary>
	/// Set when the winning video plays; it makes AfterMovie leave the walk to RoomLoad.
	/// </summary>
	private bool winning;

	/// <summary>
	/// Start and end points of each head on the track. MoveSliders moves the heads to the end
	/// points and Rewind returns them to the start points.
	/// </summary>
	private Vector3 fouStart = new Vector3(-2.66f, 2.15f, 22.0f);
	private Vector3 fouEnd = new Vector3(1.58f, 1.03f, 22.0f);
	
	private Vector3 cavStart = new Vector3(-2.77f, 1.42f, 22.0f);
	private Vector3 cavEnd = new Vector3(1.44f, 0.47f, 22.0f);
	
	private Vector3 habStart = new Vector3(-2.91f, 0.71f, 22.0f);
	private Vector3 habEnd = new Vector3(1.25f, 0.00f, 22.0f);
	
	private Vector3 woeStart = new Vector3(-3.01f, -0.15f, 22.0f);
	private Vector3 woeEnd = new Vector3(1.19f, -0.61f, 22.0f);

	void Start() 
	{
		// theCalls may be unset here, so it is fetched from the object tagged PersistentTag.
		if (theCalls == null) 
		{
			if (persist == null) 
			{
				persist = GameObject.FindGameObjectWithTag("PersistentTag");
			}
			if (persist)
			{
				theCalls = persist.GetComponent<FunctionCalls>();
			}
		}

		string theCurrentLanguage = theAppInfos.GetTheSystemLanguage();
		// The English board is the default. For DE, FR, ES or IT it is hidden and the matching
		// board is shown; any other language keeps English.
		if (!theCurrentLanguage.Equals("EN")) 
		{
			if (theCurrentLanguage.Equals("DE"))
			{
				MakeInvisible("Score Board EN", true);
				MakeVisible("Score Board DE");
			}
			else if (theCurrentLanguage.Equals("FR"))
			{
				MakeInvisible("Score Board EN", true);
				MakeVisible("Score Board FR");
			}
			else if (theCurrentLanguage.Equals("ES"))
			{
				MakeInvisible("Score Board EN", true);
				MakeVisible("Score Board ES");
			}
			else if (theCurrentLanguage.Equals("IT"))
			{
				MakeInvisible("Score Board EN", true);
				MakeVisible("Score Board IT");
			}
		}

		if (GetFlag("fouDoped") && GetFlag("habernaraShoed") && GetFlag("cavendishHot"))
		{
			SetFlag("allDoped", true);
		}
		
		// All four slider objects must exist in the scene, because MoveSliders and Rewind use
		// these references without null checks.
		fouHead = theCalls.GameObjectFind("SliderFou").GetComponent<MoveObject>();
		cavendishHead = theCalls.GameObjectFind("SliderCavendish").GetComponent<MoveObject>();
		habernaraHead = theCalls.GameObjectFind("SliderHabernara").GetComponent<MoveObject>();
		woeHead = theCalls.GameObjectFind("SliderWoebegone").GetComponent<MoveObject>();
		
		// On the first visit, touch is blocked and the race plays as the "race" video.
		if (!GetFlag("beenToRaces")) 
		{
			SetFlag("beenToRaces", true);
			theCalls.BlockTouchEvents();
			racing = true;
			InitializeRace();
		}

		// Arriving from room 5 places the character at the curtain exit.
		if (theAppInfos.GetSetting("previousRoom") == 5)
		{
			BeamAndResetNellyToPositionWithSize(new Vector3(5.68f, -3.1945f, 21.99f), 0.415f);
		}

		if (GetFlag("beenToStalls"))
		{
			MakeInvisible("CurtainsClosed", true);
			MakeVisible("CurtainsOpen");
			DoAnimationForObject("ModifiedInteract", "Voice");
		}
	}

	/// <summary>
	/// Chooses how the race is shown. The first visit plays the "race" video; a race with all three
	/// flags set plays "winrace"; any other race runs at once through DoRace with no video. Both
	/// video paths duck the audio and rely on AfterMovie to start the sliders.
	/// </summary>
	public void InitializeRace()
	{
		mobile = true;
		if (racing)
		{
			if (!mobile)
			{
				Invoke("DoVoice", 3.5f);
			}
			else
			{
				Invoke("DoVoice", 0.5f);
			}
			theCalls.DuckToSilence();
			theGui.ShowVideo("race");
		}
		else if (GetFlag("habernaraShoed") && GetFlag("fouDoped") && GetFlag("cavendishHot"))
		{
			winning = true;
			if (!mobile)
			{
				Invoke("DoVoice", 3.5f);
			}
			else
			{
				Invoke("DoVoice", 0.5f);
			}
			theCalls.DuckToSilence();
			theGui.ShowVideo("winrace");
		}
		else 
		{
			DoRace();
		}
	}
	
	/// <summary>
	/// Restores sound, blocks touch and makes the announcer talk. The speakers go idle at once, or
	/// after 4 s on video-blocking platforms, and the sliders start 1.5 s later.
	/// </summary>
	public override void AfterMovie()
	{
		theCalls.UndoDuckToSilence();
		theCalls.BlockTouchEvents();
		Animate("Lucky", "ModifiedTalk");
		if (!PersistentScript.BlockingVideoPlatform)
		{
			TurnOffSpeakers();
		}
		else
		{
			Invoke("TurnOffSpeakers", 4);
		}

		Invoke("MoveSliders", 1.5f);
		if (roomLoaded && !winning)
		{
			MoveNellyToPosition(new Vector3(2.05f, -3.42f, 21.99f));
			QueueAnimationForProtagonist("LeftUpward");
		}
		else
		{
			move = true;
		}
	}

	/// <summary>
	/// Race without video: voice and sliders start at 0.5 s, and the speakers go idle at 2.5 s.
	/// </summary>
	public void DoRace()
	{
		Invoke("DoVoice", 0.5f);
		Animate("Lucky", "ModifiedTalk");
		Invoke("MoveSliders", 0.5f);
		Invoke("TurnOffSpeakers", 2.5f);
	}

	public override void RoomLoad()
	{
		roomLoaded = true;
		if (move)
		{
			MoveNellyToPosition(new Vector3(2.05f, -3.42f, 21.99f));
			QueueAnimationForProtagonist("LeftUpward");
			QueueUnblockTouchEvent();
		}
		else if (!racing)
		{
			// During the first-visit race, input stays blocked here; ReadWinner queues the unblock
			// later.
			QueueUnblockTouchEvent();
		}
	}

	void TurnOffSpeakers()
	{
		Animate("Speakers", "Idle");
	}

	/// <summary>
	/// Starts the announcement and sets the racing flag.
	/// </summary>
	void DoVoice()
	{
		Animate("Speakers", "Interact");
		QueueDisplayStringWithNumber(3291);
		SetFlag("racing", true);
	}

	/// <summary>
	/// Each head reaches its end point after the given number of seconds, so a smaller number is
	/// faster. The Habernara head takes 3 s, or 8.5 s when shoed; the Fou head takes 4 s and does
	/// not move at all when doped; the Cavendish head takes 5 s, or 10 s when hot; the Woebegone
	/// head always takes 6.5 s.
	/// </summary>
	void MoveSliders()
	{
		theCalls.BlockTouchEventsLong();
		theCalls.ActivateSoundLoop("Sliders");
		Animate("Bystanders", "ModifiedIdle");
		Animate("Annie(backer)", "ModifiedIdle");
		if (!GetFlag("fouDoped"))
		{
			fouHead.SetTargetPosition(fouEnd, 4);
			fouHead.SetTargetSize(new Vector3(0.8f, 0.8f, 1), 4);
		}
		if (!GetFlag("cavendishHot"))
		{
			cavendishHead.SetTargetPosition(cavEnd, 5);
			cavendishHead.SetTargetSize(new Vector3(0.8f, 0.8f, 1), 5);
		}
		else
		{
			cavendishHead.SetTargetPosition(cavEnd, 10);
			cavendishHead.SetTargetSize(new Vector3(0.8f, 0.8f, 1), 10);
		}
		if (!GetFlag("habernaraShoed"))
		{
			habernaraHead.SetTargetPosition(habEnd, 3);
			habernaraHead.SetTargetSize(new Vector3(0.8f, 0.8f, 1), 3);
		}
		else
		{
			habernaraHead.SetTargetPosition(habEnd, 8.5f);
			habernaraHead.SetTargetSize(new Vector3(0.8f, 0.8f, 1), 8.5f);
		}
		woeHead.SetTargetPosition(woeEnd, 6.5f);
		woeHead.SetTargetSize(new Vector3(0.8f, 0.8f, 1), 6.5f);

		// The winner is the first of Habernara, Fou and Cavendish whose flag is unset, otherwise
		// WoeBeGone, which matches the fastest head. For example, with only habernaraShoed set,
		// Fou at 4 s beats Cavendish at 5 s. ReadWinner fires just after that finish.
		if (!GetFlag("habernaraShoed"))
		{
			winner = "Habernara";
			Invoke("ReadWinner", 3.5f);
		}
		else if (!GetFlag("fouDoped"))
		{
			winner = "Fou";
			Invoke("ReadWinner", 4.5f);
		}
		else if (!GetFlag("cavendishHot"))
		{
			winner = "Cavendish";
			Invoke("ReadWinner", 5.5f);
		}
		else
		{
			winner = "WoeBeGone";
			Invoke("ReadWinner", 7.0f);
		}

		// The flag name is built from the winner, for example "Fou" + "WonARace"; Rewind checks
		// all four of these flags for the achievement.
		SetFlag(winner + "WonARace", true);
		
		fouHead.Unsuspend();
		cavendishHead.Unsuspend();
		habernaraHead.Unsuspend();
		woeHead.Unsuspend();

		// Rewind fires after the slowest moving head finishes: 10.1 s after the 10 s hot move, 9.1
		// s or 8.6 s for the other flag cases, and 7.0 s after the 6.5 s head when no flag is set.
		if (GetFlag("cavendishHot"))
		{
			Invoke("Rewind", 10.1f);
		}
		else if (GetFlag("fouDoped"))
		{
			Invoke("Rewind", 9.1f);
		}
		else if (GetFlag("habernaraShoed"))
		{
			Invoke("Rewind", 8.6f);
		}
		else
		{
			Invoke("Rewind", 7.0f);
		}
	}

	/// <summary>
	/// Queues the crowd cheer, announcer and speakers for the winner. The four branches share the
	/// same shape and differ only in sound and text lines. WoeBeGone also sets admiralWonRace and
	/// disables option 9 of dLucky_root. Touch is blocked both at once and in the queue, then
	/// unblocked at the end.
	/// </summary>
	void ReadWinner()
	{
		if (winner != null)
		{
			theCalls.BlockTouchEvents();
			QueueBlockTouchEvent();

			if (winner.Equals("Fou"))
			{
				QueueAnimationWithNameForObjectName("Interact", "Bystanders");
				QueueInvokeInFunctionCalls("PlayYeahFromAudioFolder");
				QueueWait(0.5f);
				QueueAnimationWithNameForObjectName("SecondModifiedIdle", "Bystanders");
				QueueWait(0.1f);
				QueueAnimationWithNameForObjectName("SecondModifiedIdle", "Annie(backer)");
				QueueWait(0.1f);
				QueueAnimationWithNameForObjectName("ModifiedTalk", "Lucky");
				QueueWait(0.1f);
				QueueAnimationWithNameForObjectName("Interact", "Speakers");
				QueueDisplayStringWithNumber(3293);
				QueueAnimationWithNameForObjectName("Idle", "Speakers");
				QueueWait(0.5f);
				QueueAnimationWithNameForObjectName("ModifiedIdle", "Lucky");
			}
			else if (winner.Equals("Cavendish"))
			{
				QueueAnimationWithNameForObjectName("Interact", "Bystanders");
				QueueInvokeInFunctionCalls("PlayYeahFromAudioFolder");
				QueueWait(0.5f);
				QueueAnimationWithNameForObjectName("SecondModifiedIdle", "Bystanders");
				QueueWait(0.1f);
				QueueAnimationWithNameForObjectName("SecondModifiedIdle", "Annie(backer)");
				QueueWait(0.1f);
				QueueAnimationWithNameForObjectName("ModifiedTalk", "Lucky");
				QueueWait(0.1f);
				QueueAnimationWithNameForObjectName("Interact", "Speakers");
				QueueDisplayStringWithNumber(3294);
				QueueAnimationWithNameForObjectName("Idle", "Speakers");
				QueueWait(0.5f);
				QueueAnimationWithNameForObjectName("ModifiedIdle", "Lucky");
			}
			else if (winner.Equals("Habernara"))
			{
				QueueAnimationWithNameForObjectName("Interact", "Bystanders");
				QueueInvokeInFunctionCalls("PlayHabernaraFromAudioFolder");
				QueueWait(0.5f);
				QueueAnimationWithNameForObjectName("SecondModifiedIdle", "Bystanders");
				QueueWait(0.1f);
				QueueAnimationWithNameForObjectName("SecondModifiedIdle", "Annie(backer)");
				QueueWait(0.1f);
				QueueAnimationWithNameForObjectName("ModifiedTalk", "Lucky");
				QueueWait(0.1f);
				QueueAnimationWithNameForObjectName("Interact", "Speakers");
				QueueDisplayStringWithNumber(3295);
				QueueAnimationWithNameForObjectName("Idle", "Speakers");
				QueueWait(0.5f);
				QueueAnimationWithNameForObjectName("ModifiedIdle", "Lucky");
			}
			else if (winner.Equals("WoeBeGone"))
			{
				SetFlag("admiralWonRace", true);
				DisableNumberInDialogue("dLucky_root", 9);
				QueueAnimationWithNameForObjectName("Interact", "Bystanders");
				QueueInvokeInFunctionCalls("PlayYeahFromAudioFolder");
				QueueWait(0.5f);
				QueueAnimationWithNameForObjectName("SecondModifiedIdle", "Bystanders");
				QueueWait(0.1f);
				QueueAnimationWithNameForObjectName("SecondModifiedIdle", "Annie(backer)");
				QueueWait(0.1f);
				QueueAnimationWithNameForObjectName("ModifiedTalk", "Lucky");
				QueueWait(0.1f);
				QueueAnimationWithNameForObjectName("Interact", "Speakers");
				QueueDisplayStringWithNumber(3296);
				QueueDisplayStringWithNumber(3297);
				QueueDisplayStringWithNumber(3298);
				QueueAnimationWithNameForObjectName("Idle", "Speakers");
				QueueWait(0.5f);
				QueueAnimationWithNameForObjectName("ModifiedIdle", "Lucky");
			}

			QueueUnblockTouchEvent();
		}
	}

	/// <summary>
	/// Returns every head to size 1 and to its start point over 3 s. The achievement needs all four
	/// win flags, which takes four races won by four different entrants.
	/// </summary>
	public void Rewind()
	{
		theCalls.DeactivateSoundLoop("Sliders");
		fouHead.SetTargetSize(new Vector3(1,1,1), 3);
		cavendishHead.SetTargetSize(new Vector3(1,1,1), 3);
		habernaraHead.SetTargetSize(new Vector3(1,1,1), 3);
		woeHead.SetTargetSize(new Vector3(1,1,1), 3);
		
		fouHead.SetTargetPosition(fouStart, 3);
		cavendishHead.SetTargetPosition(cavStart, 3);
		habernaraHead.SetTargetPosition(habStart, 3);
		woeHead.SetTargetPosition(woeStart, 3);

		fouHead.Unsuspend();
		cavendishHead.Unsuspend();
		habernaraHead.Unsuspend();
		woeHead.Unsuspend();

		if (GetFlag("HabernaraWonARace") && GetFlag("FouWonARace") && GetFlag("CavendishWonARace") && GetFlag("WoeBeGoneWonARace"))
		{
			QueueReportAchievement("Hedge Your Bets");
		}
	}
}
