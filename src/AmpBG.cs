/*
 * Runs a turn-based minigame in which the player and a scripted opponent take turns lifting six
 * items with tweezers and carrying them to a rescue area. Start resolves the scene objects, picks
 * the opponent from the previous room or a setting, and normally calls SwitchPlayer, which hands
 * the first turn to the opponent. The player's turn is driven from Update, which raycasts from the
 * tweezer tip and reads collider names; the opponent's turn runs through OpponentTakeObject,
 * PlayerTakeObject and animations. Every Save or Drop method ends in AfterSave or AfterDrop, which
 * update scores, reset the shared item state and call SwitchPlayer. Update ends the game once the
 * two scores add up to six.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class AmpBG : BackgroundClassInteractive
{
	/// <summary>
	/// Static, so all instances share one value and it outlives this object.
	/// </summary>
	public static bool GamePadSelectedTweezer = false;
	
	public void GamePadSelectedTheTweezer()
	{
		GamePadSelectedTweezer = true;
	}

	/// <summary>
	/// Also ends any drag while a gamepad is the active input, so the tweezer is not left held when
	/// a turn or the game ends.
	/// </summary>
	public void DeselectGamePadTweezer()
	{
		GamePadSelectedTweezer = false;
		if(NCConsoleInputModule.GamePadActive())
		{
			ObjectInteractive.TheBgEvents.StopDraggingGamePad();
		}
	}

	GameObject tweezer;
	MoveObject tweezerMO;	
	GameObject sword;
	MoveObject swordMO;
	GameObject eye;
	MoveObject eyeMO;
	GameObject leg;
	MoveObject legMO;
	GameObject boot;
	MoveObject bootMO;
	GameObject bottle;
	MoveObject bottleMO;
	GameObject hook;
	MoveObject hookMO;
	
	/// <summary>
	/// Maps an item name such as "Sword" to its "SwordStuff" highlight object. An item's entry is
	/// removed once it is saved, so later lookups on that name find nothing.
	/// </summary>
	Dictionary<string, GameObject> stuff = new Dictionary<string, GameObject>();
	
	/// <summary>
	/// Points the opponent moves toward when taking an item, read from the items' transforms in
	/// Start.
	/// </summary>
	Vector3 swordAttachPos;
	Vector3 eyeAttachPos;
	Vector3 legAttachPos;
	Vector3 bootAttachPos;
	Vector3 bottleAttachPos;
	Vector3 hookAttachPos;
	
	/// <summary>
	/// Resting positions captured in Start; a dropped item is sent back here.
	/// </summary>
	Vector3 swordDropPos;
	Vector3 eyeDropPos;
	Vector3 legDropPos;
	Vector3 bootDropPos;
	Vector3 bottleDropPos;
	Vector3 hookDropPos;
	
	/// <summary>
	/// Set only by the Save methods; OpponentTakeObject skips saved items. Drops never set them, so
	/// a dropped item can be taken again.
	/// </summary>
	bool swordGone = false;
	bool eyeGone = false;
	bool legGone = false;
	bool bootGone = false;
	bool bottleGone = false;
	bool hookGone = false;
	
	/// <summary>
	/// Incremented in AfterSave for whoever's turn it was; Update ends the game when their sum
	/// reaches 6.
	/// </summary>
	public int RescuedItemsByNelly = 0;
	public int RescuedItemsByOpponent = 0;
	
	/// <summary>
	/// activeItem is the item under the player's tweezer tip, and previousActiveItem is its value
	/// from the last processed hit, compared to spot a change of item. An empty string means no
	/// item.
	/// </summary>
	string activeItem = string.Empty;
	public string OpponentsActiveItem = string.Empty;
	string previousActiveItem = string.Empty;

	bool itemWobble = false;
	bool itemAttached = false;
	/// <summary>
	/// While true, the next change of activeItem is not treated as dropping the previous item; set
	/// at start, after each save or drop, and when the tweezer is released.
	/// </summary>
	bool justTookTweezers = true;

	EffectsPlayer theSounds;
	public bool AiActive = false;
	GameObject player2;
	GameObject p2t;
	AnimationPicker p2ap;
	MoveObject p2mo;
	string opponent;
	/// <summary>
	/// Latches once the end of the game is handled, so it runs only once.
	/// </summary>
	bool changingLevel = false;
	bool winnable = false;
	/// <summary>
	/// True from a Drop call until its AfterDrop; it pauses the player logic in Update during that
	/// delay.
	/// </summary>
	bool justDropping = false;
	string opponentName;
	
	MonoBehaviour ccc;

	Text player1ScoreText;
	Text player2ScoreText;
	TweezerScript tts;

	bool parented = false;
	Camera theLocalCamera;

	void Start()
	{	
		theLocalCamera = Camera.main;
		
		// Reuses the shared FunctionCalls if it is already set, otherwise looks it up on the
		// object tagged "PersistentTag".
		if(ObjectInteractive.theCalls == null)	
		{	
			if(ObjectInteractive.persist == null)
			{
				ObjectInteractive.persist = GameObject.FindGameObjectWithTag("PersistentTag");
			}
	
			if (ObjectInteractive.persist) 
			{			
				ObjectInteractive.theCalls = ObjectInteractive.persist.GetComponent<FunctionCalls>();
			}
		}
		
		// Only DE, ES, FR and IT swap in localized switch and title objects; any other language
		// keeps the English ones.
		string deviceLanguage = ObjectInteractive.theAppInfos.GetTheSystemLanguage();

		if(deviceLanguage != "EN")
		{
			if(deviceLanguage == "DE")
			{
				MakeInvisible("SwitchEN", true);
				MakeInvisible("TitleEN", true);
				MakeVisible("SwitchDE");
				MakeVisible("TitleDE");
			}
			else if(deviceLanguage == "ES")
			{
				MakeInvisible("SwitchEN", true);
				MakeInvisible("TitleEN", true);
				MakeVisible("SwitchES");
				MakeVisible("TitleES");
			}
			else if(deviceLanguage == "FR")
			{
				MakeInvisible("SwitchEN", true);
				MakeInvisible("TitleEN", true);
				MakeVisible("SwitchFR");
				MakeVisible("TitleFR");
			}
			else if(deviceLanguage == "IT")
			{
				MakeInvisible("SwitchEN", true);
				MakeInvisible("TitleEN", true);
				MakeVisible("SwitchIT");
				MakeVisible("TitleIT");
			}
		}
		
		// Expects the tweezer, all six items and "TweezerPoint" to be found; a missing object
		// makes the GetComponent calls below throw.
		tweezer = ObjectInteractive.theCalls.GameObjectFind("TweezerNew");
		tweezerMO = tweezer.GetComponent<MoveObject>();
		tts = tweezer.GetComponent<TweezerScript>();
		
		sword = ObjectInteractive.theCalls.GameObjectFind("Sword");
		swordMO = sword.GetComponent<MoveObject>();
		
		eye = ObjectInteractive.theCalls.GameObjectFind("Eye");
		eyeMO = eye.GetComponent<MoveObject>();
		
		leg = ObjectInteractive.theCalls.GameObjectFind("Leg");
		legMO = leg.GetComponent<MoveObject>();
		
		boot = ObjectInteractive.theCalls.GameObjectFind("Boot");
		bootMO = boot.GetComponent<MoveObject>();

		bottle = ObjectInteractive.theCalls.GameObjectFind("Bottle");
		bottleMO = bottle.GetComponent<MoveObject>();

		hook = ObjectInteractive.theCalls.GameObjectFind("Hook");
		hookMO = hook.GetComponent<MoveObject>();

		// The collider is a component of the same object, so this is the item's own transform
		// position at scene start.
		swordAttachPos = sword.GetComponent<Collider>().transform.position;
		eyeAttachPos = eye.GetComponent<Collider>().transform.position;
		legAttachPos = leg.GetComponent<Collider>().transform.position;
		bootAttachPos = boot.GetComponent<Collider>().transform.position;
		bottleAttachPos = bottle.GetComponent<Collider>().transform.position;
		hookAttachPos = hook.GetComponent<Collider>().transform.position;
		
		swordDropPos = swordMO.GetPosition();
		eyeDropPos = eyeMO.GetPosition();
		legDropPos = legMO.GetPosition();
		bootDropPos = bootMO.GetPosition();
		bottleDropPos = bottleMO.GetPosition();
		hookDropPos = hookMO.GetPosition();
		
		justTookTweezers = true;
		
		if(tweezerPoint == null)
		{
			tweezerPoint = ObjectInteractive.theCalls.GameObjectFind("TweezerPoint").GetComponent<Transform>();
		}
		
		if(ObjectInteractive.persist != null)
		{
			theSounds = ObjectInteractive.persist.GetComponent<EffectsPlayer>();
		}	
		
		// Room 12 means "Melly" and room 13 "VanZandt". Otherwise the "AmpPlayer" setting is
		// matched by substring, and anything unmatched falls back to "Melly".
		int previousRoom = ObjectInteractive.theAppInfos.GetSetting("previousRoom");
		
		if(previousRoom == 12)
		{
			opponent = "Melly";
		}
		else if(previousRoom == 13)
		{
			opponent = "VanZandt";
		}
		else
		{
			string playerSetting = GetSettingsString("AmpPlayer");
			if(playerSetting.Contains("elly"))
			{
				opponent = "Melly";
			}
			else if(playerSetting.Contains("andt"))
			{
				opponent = "VanZandt";
			}
			else
			{
				opponent = "Melly";
			}
		}
		
		// With "gameZandtWon" set, the game is not played: a message is queued, then a 2-second
		// wait and a return to the previous room. None of the setup below runs, so stuff stays
		// empty and player2 is never looked up.
		if(GetFlag("gameZandtWon"))
		{
			ObjectInteractive.theCalls.BlockTouchEvents();
			QueueDisplayStringWithNumber(2831);
			QueueWait(2f);
			QueueLevelLoad(previousRoom);
		}
		else
		{
			// "VanZandt" games set a flag, while "Melly" games count plays instead.
			if(opponent.Equals("VanZandt"))
			{
				SetFlag("gameZandtPlayed", true);
			}
			else
			{
				int noOfMellyPlays = GetValueForSetting("noOfMellyPlays");
				SetValueForSetting("noOfMellyPlays", noOfMellyPlays + 1);
			}
				
			GameObject makey = ObjectInteractive.theCalls.GameObjectFind("Player 2 Label");
			if(makey)
			{
				if(opponent.Equals("Melly"))
				{
					opponentName = ObjectInteractive.theCalls.GetStringFromFile(6764, false).Value;
				}
				else
				{
					opponentName = ObjectInteractive.theCalls.GetStringFromFile(6793, false).Value;
				}
				makey.GetComponent<Text>().text = opponentName;
			}
			
			player2 = ObjectInteractive.theCalls.GameObjectFind("Player2");
			p2t = ObjectInteractive.theCalls.GameObjectFind("P2TweezerSprite");
			p2ap = p2t.GetComponent<AnimationPicker>();
			p2mo = player2.GetComponent<MoveObject>();
			
			// winnable decides whether the rescue area accepts items and whether "VanZandt"
			// succeeds. "Melly" is always winnable and hides the switch. A winnable "VanZandt"
			// game keeps the switch visible but disables its collider.
			winnable = GetFlag("gameWinnable");
			
			if(opponent.Equals("Melly"))
			{
				winnable = true;
				ObjectInteractive.theCalls.MakeInvisible("Switch", true);
			}
			else if(winnable)
			{
				GameObject mooey = ObjectInteractive.theCalls.GameObjectFind("Switch");
				if(mooey)
				{	
					mooey.GetComponent<Collider>().enabled = false;
				}
			}
			
			GameObject theSword = ObjectInteractive.theCalls.GameObjectFind("SwordStuff");
			if(theSword)
			{
				stuff.Add("Sword", theSword);
			}
			
			GameObject theEye = ObjectInteractive.theCalls.GameObjectFind("EyeStuff");
			if(theEye)
			{
				stuff.Add("Eye", theEye);
			}

			GameObject theBoot = ObjectInteractive.theCalls.GameObjectFind("BootStuff");
			if(theBoot)
			{
				stuff.Add("Boot", theBoot);
			}

			GameObject theHook = ObjectInteractive.theCalls.GameObjectFind("HookStuff");
			if(theHook)
			{
				stuff.Add("Hook", theHook);
			}

			GameObject theBottle = ObjectInteractive.theCalls.GameObjectFind("BottleStuff");
			if(theBottle)
			{
				stuff.Add("Bottle", theBottle);
			}

			GameObject theLeg = ObjectInteractive.theCalls.GameObjectFind("LegStuff");
			if(theLeg)
			{
				stuff.Add("Leg", theLeg);
			}
			
			DeactivateAll();
			
			// Chooses the arrow from the stored "gameWinnable" flag rather than the local winnable
			// value.
			if(GetFlag("gameWinnable"))
			{
				MakeVisible("DeviceCUArrowWin");
				MakeInvisible("DeviceCUArrowLoose", true);
			}
			else
			{
				MakeInvisible("DeviceCUArrowWin", true);
				MakeVisible("DeviceCUArrowLoose");
			}
			
			// With "vanZandtDistracted" set and the previous room not 12, the tweezer, opponent
			// and scoreboard are hidden and SwitchPlayer is not called, so no turn starts.
			if(GetFlag("vanZandtDistracted") && (previousRoom != 12))
			{
				MakeInvisible("TweezerNew", true);
				MakeInvisible("Player2", true);
				
				GameObject Scoreboard = ObjectInteractive.theCalls.GameObjectFind("Scoreboard");
				if(Scoreboard)
				{
					Scoreboard.SetActive(false);
				}
			}
			else
			{
				// AiActive starts false, so this first toggle gives the opening turn to the
				// opponent.
				SwitchPlayer();
			}

			ccc = theLocalCamera.GetComponent ("ColorCorrectionCurves") as MonoBehaviour;
			
			GameObject scoreyText1 = ObjectInteractive.theCalls.GameObjectFind("Player 1 Score");
			if(scoreyText1)
			{
				player1ScoreText = scoreyText1.GetComponent<Text>();
			}
			
			GameObject scoreyText2 = ObjectInteractive.theCalls.GameObjectFind("Player 2 Score");
			if(scoreyText2)
			{
				player2ScoreText = scoreyText2.GetComponent<Text>();
			}
			
			// The first ever play blocks touch; Saturate unblocks it when the player's turn
			// begins.
			if(!GetFlag("AmpPlayedBefore"))
			{
				ObjectInteractive.theCalls.BlockTouchEvents();
				SetFlag("AmpPlayedBefore", true);
			}			
		}

		// Runs on both branches above, including when the game was skipped.
		if(GetFlag("seenSwitchInDepth"))
		{		
			GameObject switchy = ObjectInteractive.theCalls.GameObjectFind("Switch");
			if(switchy)
			{			
				AmpSwitchScript ass = switchy.GetComponent<AmpSwitchScript>();
				if(ass)
				{
					ass.RenameObject(522);
				}
			}
		}
	}

	/// <summary>
	/// Queues a staged hint. "BootHint" fades in over 3 s, then FadeOutBootHint swaps it for
	/// "SwordHint", FadeOutSwordHint swaps that for the other four hints, and FadeOutRestHint fades
	/// those out. Each hint is hidden after its fade, and touch is unblocked at the end. The steps
	/// depend on the queue running them in order with the waits between.
	/// </summary>
	void ShowBootHint()
	{
		// The zero-length fade-out before showing gives the fade-in its starting point; the same
		// pattern repeats in the methods below.
		ObjectInteractive.theCalls.FadeOutObject("BootHint", 0f);
		ObjectInteractive.theCalls.MakeVisible("BootHint");
		ObjectInteractive.theCalls.FadeInObject("BootHint", 3f);
		QueueWait(3f);
		QueueInvokeInThisObject("FadeOutBootHint");
		QueueWait(2f);
		QueueMakeInvisibleByName("BootHint");	
		QueueInvokeInThisObject("FadeOutSwordHint");
		QueueWait(1.5f);
		QueueMakeInvisibleByName("SwordHint");	
		QueueInvokeInThisObject("FadeOutRestHint");
		QueueWait(1.2f);
		QueueMakeInvisibleByName("LegHint");
		QueueMakeInvisibleByName("HookHint");
		QueueMakeInvisibleByName("EyeHint");
		QueueMakeInvisibleByName("BottleHint");
		QueueUnblockTouchEvent();
	}
	
	void FadeOutBootHint()
	{
		ObjectInteractive.theCalls.FadeOutObject("BootHint", 2f);
		ObjectInteractive.theCalls.FadeOutObject("SwordHint", 0f);
		ObjectInteractive.theCalls.MakeVisible("SwordHint");
		ObjectInteractive.theCalls.FadeInObject("SwordHint", 1.5f);
	}
	
	void FadeOutRestHint()
	{
		ObjectInteractive.theCalls.FadeOutObject("LegHint", 1.2f);
		ObjectInteractive.theCalls.FadeOutObject("HookHint", 1.2f);
		ObjectInteractive.theCalls.FadeOutObject("EyeHint", 1.2f);
		ObjectInteractive.theCalls.FadeOutObject("BottleHint", 1.2f);
	}
	
	void FadeOutSwordHint()
	{
		ObjectInteractive.theCalls.FadeOutObject("SwordHint", 1.5f);	
		ObjectInteractive.theCalls.FadeOutObject("LegHint", 0f);
		ObjectInteractive.theCalls.MakeVisible("LegHint");
		ObjectInteractive.theCalls.FadeInObject("LegHint", 1.5f);
		ObjectInteractive.theCalls.FadeOutObject("HookHint", 0f);
		ObjectInteractive.theCalls.MakeVisible("HookHint");
		ObjectInteractive.theCalls.FadeInObject("HookHint", 1.5f);
		ObjectInteractive.theCalls.FadeOutObject("EyeHint", 0f);
		ObjectInteractive.theCalls.MakeVisible("EyeHint");
		ObjectInteractive.theCalls.FadeInObject("EyeHint", 1.5f);
		ObjectInteractive.theCalls.FadeOutObject("BottleHint", 0f);
		ObjectInteractive.theCalls.MakeVisible("BottleHint");
		ObjectInteractive.theCalls.FadeInObject("BottleHint", 1.5f);
	}
	
	/// <summary>
	/// Parents the opponent's current item to the opponent's tweezer sprite so it moves with it. An
	/// empty or unknown name changes nothing and plays no sound.
	/// </summary>
	public void AttachCurrentObjectToOpponentsTweezer()
	{
		if(!OpponentsActiveItem.Equals(string.Empty))
		{
			bool isGood = false;
			
			if(OpponentsActiveItem.Equals("Sword"))
			{
				sword.transform.parent = p2t.transform;
				isGood = true;
			}
			else if(OpponentsActiveItem.Equals("Eye"))
			{
				eye.transform.parent = p2t.transform;
				isGood = true;
			}
			else if(OpponentsActiveItem.Equals("Leg"))
			{
				leg.transform.parent = p2t.transform;
				isGood = true;
			}
			else if(OpponentsActiveItem.Equals("Boot"))
			{
				boot.transform.parent = p2t.transform;
				isGood = true;
			}
			else if(OpponentsActiveItem.Equals("Bottle"))
			{
				bottle.transform.parent = p2t.transform;
				isGood = true;
			}
			else if(OpponentsActiveItem.Equals("Hook"))
			{
				hook.transform.parent = p2t.transform;
				isGood = true;
			}
			
			if(isGood)
			{
				DoSound("pluck", "EyeGlow");
			}
		}
	}
	
	/// <summary>
	/// Builds the method name from the item, so "Sword" calls SaveSword after 0.1 s. Invoke finds
	/// methods by name, so renaming any Save or Drop method breaks this without a compile error.
	/// </summary>
	public void OpponentSaveCurrentObject()
	{
		if(!OpponentsActiveItem.Equals(string.Empty))
		{
			Invoke("Save" + OpponentsActiveItem, 0.1f);
		}
	}
	
	public void OpponentDropCurrentObject()
	{
		if(!OpponentsActiveItem.Equals(string.Empty))
		{
			Invoke("Drop" + OpponentsActiveItem, 0.1f);
		}
	}
	
	/// <summary>
	/// Enables the camera's "ColorCorrectionCurves" effect during the opponent's turn. The camera
	/// and effect are looked up lazily, and the method returns quietly when there is no main
	/// camera.
	/// </summary>
	void Desaturate()
	{		
		if(theLocalCamera == null)
		{
			theLocalCamera = Camera.main;
		}
		
		if(theLocalCamera == null)
		{
			return;
		}
		
		if(!ccc)
		{
			ccc = theLocalCamera.GetComponent ("ColorCorrectionCurves") as MonoBehaviour;
		}
		
		if(ccc)
		{
			ccc.enabled = true;
		}
	}

	/// <summary>
	/// Undoes Desaturate and hands control back to the player: touch is unblocked, the cursor
	/// shown, and a message displayed once, guarded by "saidEasyBefore".
	/// </summary>
	void Saturate()
	{
		if(theLocalCamera == null)
		{
			theLocalCamera = Camera.main;
		}
		
		if(theLocalCamera == null)
		{
			return;
		}
		
		if(!ccc)
		{
			ccc = theLocalCamera.GetComponent ("ColorCorrectionCurves") as MonoBehaviour;
		}

		if(ccc)
		{
			ccc.enabled = false;
		}
		
		ObjectInteractive.theCalls.UnblockTouchEvents();
		Cursor.visible = true;
		
		if(!GetFlag("saidEasyBefore"))
		{
			SetFlag("saidEasyBefore", true);
			DisplayStringWithNumber(4816);
		}
	}
	
	/// <summary>
	/// Toggles whose turn it is, and clears any gamepad selection either way. Going to the
	/// opponent, it blocks touch, releases and parks the player's tweezer at a fixed point, hides
	/// the cursor, schedules the desaturation at 1.5 s, and schedules OpponentTakeObject at 3 s.
	/// Going to the player, only Saturate is scheduled, and that restores input.
	/// </summary>
	void SwitchPlayer()
	{		
		AiActive = !AiActive;
		
		DeselectGamePadTweezer();
		
		if(AiActive)
		{
			ObjectInteractive.theCalls.BlockTouchEvents();
			Invoke("OpponentTakeObject", 3f);
			tweezerMO.SetTargetPosition(new Vector3(-5.16f, 2.28f, 22f), 1f);
			tweezerMO.Unsuspend();
			SetFlag("tweezerAttached", false);
			tweezer.GetComponent<Collider>().enabled = true;
			ObjectInteractive.TheBgEvents.SetDraggingObject(null);
			Invoke("Desaturate", 1.5f);
			Cursor.visible = false;
		}
		else
		{
			Invoke("Saturate", 1.5f);
		}
	}

	public Transform tweezerPoint;
	
	/// <summary>
	/// Decides whether the opponent's attempt succeeds, then takes the first unsaved item.
	/// "VanZandt" succeeds exactly when the game is not winnable. "Melly" fails at score 1 and at
	/// score 2 unless the matching flag is already set. Otherwise she fails one time in three below
	/// score 2 and succeeds one time in three from score 2. Random.Range(1,4) on ints yields 1, 2
	/// or 3.
	/// </summary>
	void OpponentTakeObject()
	{
		ObjectInteractive.TheBgEvents.SetBlockTouchEventsForScript(true, false);
		
		bool succeed = true;
		
		if(opponent.Equals("VanZandt"))
		{
			if(!winnable)
			{
				succeed = true;
			}
			else
			{
				succeed = false;	
			}
		}
		else
		{
			if(RescuedItemsByOpponent < 2)
			{
				if(RescuedItemsByOpponent == 1 && !GetFlag("MellyAlreadyFailed"))
				{
					SetFlag("MellyAlreadyFailed", true);
					succeed = false;
				}
				else
				{
					if(Random.Range(1,4) == 1)
					{
						succeed = false;
					}
					else
					{
						succeed = true;
					}
				}
			}
			else
			{
				if(RescuedItemsByOpponent == 2 && !GetFlag("MellyAlreadyFailedSecondTime"))
				{
					SetFlag("MellyAlreadyFailedSecondTime", true);
					succeed = false;
				}
				else
				{
					if(Random.Range(1,4) == 1)
					{
						succeed = true;
					}
					else
					{
						succeed = false;
					}
				}
			}
		}

		// Items are taken in the fixed order Sword, Eye, Bottle, Leg, Hook, Boot. If all are
		// saved, the name stays empty and PlayerTakeObject moves nothing.
		string moveThis = string.Empty;
		
		if(!swordGone)
		{
			moveThis = "Sword";
		}
		else if(!eyeGone)
		{
			moveThis = "Eye";
		}
		else if(!bottleGone)
		{
			moveThis = "Bottle";
		}
		else if(!legGone)
		{
			moveThis = "Leg";
		}
		else if(!hookGone)
		{
			moveThis = "Hook";
		}
		else if(!bootGone)
		{
			moveThis = "Boot";
		}
	
		PlayerTakeObject(moveThis, succeed,  true);
	}
	
	/// <summary>
	/// For the opponent, it stores the item as OpponentsActiveItem and moves the opponent to the
	/// item's attach point at z 17, raised 1.1 for the sword and 1.6 for the leg. It then starts an
	/// animation chosen by opponent and outcome: Alt1 or Alt2 for "Melly", Alt3 or Interact for
	/// "VanZandt". An unknown name skips the move and animation but still overwrites
	/// OpponentsActiveItem. For the player, it only selects and highlights the item.
	/// </summary>
	void PlayerTakeObject(string objectName, bool succeed, bool opponentActive)
	{
		if(opponentActive)
		{
			bool shortCutOut = false;
			
			OpponentsActiveItem = objectName;
			
			if(objectName.Contains("Sword"))
			{
				p2mo.SetTargetPosition(new Vector3(swordAttachPos.x, swordAttachPos.y + 1.1f, 17f), 1f);
			}
			else if(objectName.Contains("Eye"))
			{
				p2mo.SetTargetPosition(new Vector3(eyeAttachPos.x, eyeAttachPos.y, 17f), 1f);
			}
			else if(objectName.Contains("Leg"))
			{
				p2mo.SetTargetPosition(new Vector3(legAttachPos.x, legAttachPos.y + 1.6f, 17f), 1f);
			}
			else if(objectName.Contains("Boot"))
			{
				p2mo.SetTargetPosition(new Vector3(bootAttachPos.x, bootAttachPos.y, 17f), 1f);
			}
			else if(objectName.Contains("Bottle"))
			{
				p2mo.SetTargetPosition(new Vector3(bottleAttachPos.x, bottleAttachPos.y, 17f), 1f);
			}
			else if(objectName.Contains("Hook"))
			{
				p2mo.SetTargetPosition(new Vector3(hookAttachPos.x, hookAttachPos.y, 17f), 1f);
			}
			else
			{
				shortCutOut = true;
			}
			
			if(!shortCutOut)
			{
				p2mo.Unsuspend();
				
				if(opponent.Equals("Melly"))
				{
					if(succeed)
					{	
						p2ap.ChangeAnimationState("Alt1");
					}
					else
					{
						p2ap.ChangeAnimationState("Alt2");
					}
				}
				else
				{
					if(succeed)
					{	
						p2ap.ChangeAnimationState("Alt3");
					}
					else
					{
						p2ap.ChangeAnimationState("Interact");
					}
				}
			}
		}
		else
		{
			activeItem = objectName;
			Activate(objectName);
		}
	}

	void DeactivateAll()
	{
		foreach(string key in stuff.Keys)
		{
			stuff[key].SetActive(false);
		}
	}
	
	/// <summary>
	/// True when the item has no highlight entry, which covers saved items and the empty name, or
	/// when its highlight is inactive.
	/// </summary>
	public bool NotActive(string ob)
	{
		if(!stuff.ContainsKey(ob))
		{
			return true;
		}
		else
		{
			if(!stuff[ob].activeSelf)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
	}
	
	/// <summary>
	/// Turns on an item's highlight with a sound only if the highlight exists and is off, so
	/// calling it every frame plays the sound once.
	/// </summary>
	void Activate(string objectName)
	{
		if(stuff.ContainsKey(objectName) && !stuff[objectName].activeSelf)
		{
			stuff[objectName].SetActive(true);
			DoSound("pluck", "EyeGlow");
		}
	}
	
	/// <summary>
	/// Leaves only the named highlight on, and switches that one on if it was off.
	/// </summary>
	void DeactivateAllExcept(string objectName)
	{
		foreach(string key in stuff.Keys)
		{
			if(!key.Equals(objectName))
			{
				stuff[key].SetActive(false);
			}
			else
			{
				stuff[key].SetActive(true);
			}
		}
	}

	void ActivateAll()
	{
		foreach(string key in stuff.Keys)
		{
			stuff[key].SetActive(true);
		}
	}

	void UnBlockTouch()
	{
		ObjectInteractive.TheBgEvents.SetBlockTouchEventsForScript(false, false);
	}

	void LightEye()
	{
		MakeVisible("EyeGlow");
		theSounds.DoSoundEffect("buzzer", "EyeGlow");
		Invoke("UnlightEye", 2f);
	}
	
	void UnlightEye()
	{
		MakeInvisible("EyeGlow", true);
	}

	/// <summary>
	/// Runs while AiActive still shows who saved, so the right score rises and the right entry
	/// leaves stuff before SwitchPlayer flips the turn. Removing the entry means that item's
	/// highlight is never shown again. Scores are written only when both score texts were found.
	/// </summary>
	void AfterSave()
	{
		tts.ResetLowestCurrentPoint();
		
		if(!AiActive)
		{
			RescuedItemsByNelly++;
		}
		else
		{
			RescuedItemsByOpponent++;
		}
		
		itemAttached = false;
		
		GameObject go;
		
		if(AiActive)
		{
			go = ObjectInteractive.theCalls.GameObjectFind(OpponentsActiveItem + "Stuff");
			stuff.Remove(OpponentsActiveItem);
		}
		else
		{
			go = ObjectInteractive.theCalls.GameObjectFind(activeItem + "Stuff");
			stuff.Remove(activeItem);
		}
			
		if(go != null)
		{
			go.SetActive(false);
		}	
		
		theSounds.DoSoundEffect("ping", "EyeGlow");
		
		SwitchPlayer();
		DeactivateAll();
		
		if(player1ScoreText && player2ScoreText)
		{
			player1ScoreText.text = RescuedItemsByNelly.ToString();
			player2ScoreText.text = RescuedItemsByOpponent.ToString();
		}
	}

	/// <summary>
	/// Ends a turn after a drop. It hides the dropped item's highlight, clears every item name and
	/// the attach state, and passes the turn. Finally it clears justDropping so Update resumes. The
	/// player's first drop shows a one-time message.
	/// </summary>
	void AfterDrop()
	{
		tts.ResetLowestCurrentPoint();
		
		GameObject go;
		
		if(AiActive)
		{
			go = ObjectInteractive.theCalls.GameObjectFind(OpponentsActiveItem + "Stuff");
		}
		else
		{
			go = ObjectInteractive.theCalls.GameObjectFind(activeItem + "Stuff");
			
			if(!GetFlag("saidWoopsBefore"))
			{
				SetFlag("saidWoopsBefore", true);
				DisplayStringWithNumber(4817);
			}
		}

		if(go != null)
		{
			go.SetActive(false);
		}
		
		itemAttached = false;
		activeItem = string.Empty;
		OpponentsActiveItem = string.Empty;
		previousActiveItem = string.Empty;
		justTookTweezers = true;
				
		SwitchPlayer();
		DeactivateAll();
		justDropping = false;
	}
	
	/// <summary>
	/// All six Drop methods follow this pattern. Each flashes the eye with a buzzer for 2 s,
	/// unparents the item, and sends it back to its rest position with zero rotation and a (1, 1,
	/// 0.2) size. Each sets justDropping so Update pauses until AfterDrop runs 0.3 s later.
	/// </summary>
	void DropSword()
	{
		LightEye();
		sword.transform.parent = null;
		swordMO.SetTargetPosition(swordDropPos, 0.1f);
		swordMO.SetTargetRotation(Quaternion.Euler(Vector3.zero), 0.2f);
		swordMO.SetTargetSize(new Vector3(1, 1, 0.2f), 0.2f);
		swordMO.Unsuspend();
		parented = false;
		justDropping = true;
		Invoke("AfterDrop", 0.3f);
	}

	void DropEye()
	{
		LightEye();
		eye.transform.parent = null;
		eyeMO.SetTargetPosition(eyeDropPos, 0.1f);
		eyeMO.SetTargetRotation(Quaternion.Euler(Vector3.zero), 0.2f);
		eyeMO.SetTargetSize(new Vector3(1, 1, 0.2f), 0.2f);
		eyeMO.Unsuspend();
		parented = false;
		justDropping = true;
		Invoke("AfterDrop", 0.3f);
	}

	void DropLeg()
	{
		LightEye();
		leg.transform.parent = null;
		legMO.SetTargetPosition(legDropPos, 0.1f);
		legMO.SetTargetRotation(Quaternion.Euler(Vector3.zero), 0.2f);
		legMO.SetTargetSize(new Vector3(1, 1, 0.2f), 0.2f);
		legMO.Unsuspend();
		parented = false;
		justDropping = true;
		Invoke("AfterDrop", 0.3f);
	}

	void DropBoot()
	{
		LightEye();
		boot.transform.parent = null;
		bootMO.SetTargetPosition(bootDropPos, 0.1f);
		bootMO.SetTargetRotation(Quaternion.Euler(Vector3.zero), 0.2f);
		bootMO.SetTargetSize(new Vector3(1, 1, 0.2f), 0.2f);
		bootMO.Unsuspend();
		parented = false;
		justDropping = true;
		Invoke("AfterDrop", 0.3f);
	}

	void DropBottle()
	{
		LightEye();
		bottle.transform.parent = null;
		bottleMO.SetTargetPosition(bottleDropPos, 0.1f);
		bottleMO.SetTargetRotation(Quaternion.Euler(Vector3.zero), 0.2f);
		bottleMO.SetTargetSize(new Vector3(1, 1, 0.2f), 0.2f);
		bottleMO.Unsuspend();
		parented = false;
		justDropping = true;
		Invoke("AfterDrop", 0.3f);
	}

	void DropHook()
	{
		LightEye();
		hook.transform.parent = null;
		hookMO.SetTargetPosition(hookDropPos, 0.1f);
		hookMO.SetTargetRotation(Quaternion.Euler(Vector3.zero), 0.2f);
		hookMO.SetTargetSize(new Vector3(1, 1, 0.2f), 0.2f);
		hookMO.Unsuspend();
		parented = false;
		justDropping = true;
		Invoke("AfterDrop", 0.3f);
	}
	
	/// <summary>
	/// Marks the item saved so the opponent never picks it again, hides it, and ends the turn at
	/// once through AfterSave.
	/// </summary>
	void SaveSword()
	{
		swordGone = true;
		swordMO.MakeInvisible(true);
		AfterSave();
	}
	
	void SaveEye()
	{
		eyeGone = true;
		eyeMO.MakeInvisible(true);
		AfterSave();
	}

	void SaveLeg()
	{
		legGone = true;
		legMO.MakeInvisible(true);
		AfterSave();
	}

	void SaveBoot()
	{
		bootGone = true;
		bootMO.MakeInvisible(true);
		AfterSave();
	}

	void SaveBottle()
	{
		bottleGone = true;
		bottleMO.MakeInvisible(true);
		AfterSave();
	}

	void SaveHook()
	{
		hookGone = true;
		hookMO.MakeInvisible(true);
		AfterSave();
	}
	
	private void LoadTwelve()
    {
		ObjectInteractive.theCalls.UnblockTouchEvents();
        ObjectInteractive.TheBgEvents.LoadLevelForApp(12, false, 1f);
	}

	private void LoadThirteen()
    {
		ObjectInteractive.theCalls.UnblockTouchEvents();
        ObjectInteractive.TheBgEvents.LoadLevelForApp(13, false, 1f);
	}
	
	public override void Update()
	{
		base.Update();
		
		// The game ends when all six items have been saved by either side; drops do not count. The
		// player's score is stored as "previousAmpGamePlus". The winner text and "Win Notice"
		// animation appear only for a win or loss, and a tie only sets the Even flag. The room
		// load waits 3 s.
		if(!changingLevel && ((RescuedItemsByNelly + RescuedItemsByOpponent) == 6))
		{
			ObjectInteractive.theCalls.BlockTouchEvents();
			changingLevel = true;
			SetValueForSetting("previousAmpGamePlus", RescuedItemsByNelly);
			
			GameObject winnerNameText = ObjectInteractive.theCalls.GameObjectFind("Winner Name");
			
			if(opponent.Equals("Melly"))
			{
				if(RescuedItemsByNelly > RescuedItemsByOpponent)
				{
					SetFlag("gameAgainstMellyWon", true);
					SetFlag("gameAgainstMellyEven", false);
					if(winnerNameText)
					{
						winnerNameText.GetComponent<Text>().text = "Nelly Cootalot";
					}
					DoAnimationForObject("Interact", "Win Notice");
				}
				else if(RescuedItemsByNelly < RescuedItemsByOpponent)
				{
					SetFlag("gameAgainstMellyWon", false);
					SetFlag("gameAgainstMellyEven", false);
					if(winnerNameText)
					{
						winnerNameText.GetComponent<Text>().text = opponentName;
					}
					DoAnimationForObject("Interact", "Win Notice");
				}
				else
				{
					SetFlag("gameAgainstMellyWon", false);
					SetFlag("gameAgainstMellyEven", true);
				}
				DeselectGamePadTweezer();
				
				Invoke("LoadTwelve", 3f);
			}
			else if(opponent.Equals("VanZandt"))
			{
				if(RescuedItemsByNelly > RescuedItemsByOpponent)
				{
					SetFlag("gameAgainstVanZandtWon", true);
					SetFlag("gameAgainstVanZandtEven", false);
					DoSound("ping");
					if(winnerNameText)
					{
						winnerNameText.GetComponent<Text>().text = "Nelly Cootalot";
					}
					DoAnimationForObject("Interact", "Win Notice");
				}
				else if(RescuedItemsByNelly < RescuedItemsByOpponent)
				{
					SetFlag("gameAgainstVanZandtWon", false);
					SetFlag("gameAgainstVanZandtEven", false);
					if(winnerNameText)
					{
						winnerNameText.GetComponent<Text>().text = opponentName;
					}
					DoSound("pluck");
					DoAnimationForObject("Interact", "Win Notice");
				}
				else
				{
					SetFlag("gameAgainstVanZandtWon", false);
					SetFlag("gameAgainstVanZandtEven", true);
				}
				
				DeselectGamePadTweezer();
				Invoke("LoadThirteen", 3f);
			}
			else
			{
				// Handles any other opponent value: it returns to the previous room if that was 12
				// or 13, otherwise to 12, with no delay.
				DeselectGamePadTweezer();
				int prevRoom = ObjectInteractive.theAppInfos.GetSetting("previousRoom");
				
				if(prevRoom == 12 || prevRoom == 13)
				{
					ObjectInteractive.TheBgEvents.LoadLevelForApp(ObjectInteractive.theAppInfos.GetSetting("previousRoom"), false, 1f);
				}
				else
				{
					ObjectInteractive.TheBgEvents.LoadLevelForApp(12, false, 1f);
				}
			}
		}
		
		// Player-turn logic runs only while the tweezer is being dragged. If "tweezerAttached" is
		// set but no drag remains, the tweezer counts as released: the flag is cleared, its
		// collider re-enabled, and the next item change will not count as a drop.
		if(!changingLevel && !justDropping && !AiActive)
		{
			bool doTheRest = false;
			
			if(GetFlag("tweezerAttached"))
			{
				if(ObjectInteractive.TheBgEvents.draggingOI != null)
				{
					doTheRest = true;
				}
				else
				{
					justTookTweezers = true;
					SetFlag("tweezerAttached", false);
					tweezer.GetComponent<Collider>().enabled = true;
					doTheRest = false;
				}
			}
			
			if(doTheRest)
			{	
				if(theLocalCamera == null)
				{
					theLocalCamera = Camera.main;
				}
				
				if(theLocalCamera == null)
				{
					return;
				}
	
				// The ray starts 3 units behind the tweezer tip and runs along this object's
				// forward axis. Without a tip, it falls back to the first touch or the mouse with
				// small pixel offsets. Only hits within 30 units count.
				Ray theRay;
				if(tweezerPoint != null)
				{
					theRay = new Ray(tweezerPoint.position - new Vector3(0f, 0f, 3.0f), base.transform.forward);
				}
				else
				{
					if(Input.touchSupported && Input.touchCount > 0)
					{	
						theRay = theLocalCamera.ScreenPointToRay(Input.GetTouch(0).position + new Vector2(0.13f, 0.7f));
					}
					else
					{
						theRay = theLocalCamera.ScreenPointToRay(Input.mousePosition - new Vector3(0.13f, 0f, 0f));
					}
				}

				RaycastHit theHit;
				if (Physics.Raycast (theRay, out theHit, 30f))
				{
					string tgText = theHit.collider.name;
					bool swordGettable = false;
					bool eyeGettable = false;
					bool legGettable = false;
					bool bootGettable = false;
					bool hookGettable = false;
					bool bottleGettable = false;
					bool danger = false;
					bool rescueArea = false;
					bool attach = false;
					bool save = false;
					bool backG = false;
					
					// The single-character checks filter before the substring tests. A collider
					// named "SwordAttach" passes 'S' (swordGettable true, save false) and 'a'
					// (attach true). It fails 'B', 'H' and 'e', because the checks are
					// case-sensitive.
					if(tgText.IndexOf('S') > -1)
					{
						swordGettable = tgText.Contains("Sword");
						save = tgText.Contains("Save");
					}
					
					if(tgText.IndexOf('B') > -1)
					{
						bottleGettable = tgText.Contains("Bottle");
						bootGettable = tgText.Contains("Boot");
						backG = tgText.Contains("Background");
					}
					
					if(tgText.IndexOf('a') > -1)
					{
						danger = tgText.Contains("Danger");
						attach = tgText.Contains("Attach");
					}
					
					if(tgText.IndexOf('H') > -1)
					{
						hookGettable = tgText.Contains("Hook");
					}
					
					if(tgText.IndexOf('e') > -1)
					{
						eyeGettable = tgText.Contains("Eye");
						legGettable = tgText.Contains("Leg");
						rescueArea = tgText.Contains("Rescue");
					}
					
					// The first visible matching item wins; if none matches, activeItem keeps its
					// earlier value.
					if(swordGettable && swordMO.GetVisible())
					{
						activeItem = "Sword";
					}
					else if(eyeGettable && eyeMO.GetVisible())
					{
						activeItem = "Eye";
					}
					else if(legGettable && legMO.GetVisible())
					{
						activeItem = "Leg";
					}
					else if(bootGettable && bootMO.GetVisible())
					{
						activeItem = "Boot";
					}
					else if(bottleGettable && bottleMO.GetVisible())
					{
						activeItem = "Bottle";
					}
					else if(hookGettable && hookMO.GetVisible())
					{
						activeItem = "Hook";
					}
					
					if(NotActive(activeItem))
					{
						Activate(activeItem);
					}
					
					// Moving onto a different item after touching one drops the previous item and
					// ends the turn, unless justTookTweezers is set. Names containing 'e' (Eye,
					// Leg, Bottle) are checked in the first group, and Sword, Boot and Hook in the
					// second. An empty previous name matches nothing.
					if(!previousActiveItem.Equals(activeItem) && !justTookTweezers)
					{
						if(previousActiveItem.IndexOf('e') > -1)
						{
							if(previousActiveItem.Equals("Eye"))
							{
								DropEye();
							}
							else if(previousActiveItem.Equals("Leg"))
							{
								DropLeg();
							}
							else if(previousActiveItem.Equals("Bottle"))
							{
								DropBottle();
							}
						}
						else if(previousActiveItem.Equals("Sword"))
						{
							DropSword();
						}
						else if(previousActiveItem.Equals("Boot"))
						{
							DropBoot();
						}
						else if(previousActiveItem.Equals("Hook"))
						{
							DropHook();
						}
					}
					
					justTookTweezers = false;
					
					previousActiveItem = activeItem;

					// Danger, the background, and the rescue area in an unwinnable game never
					// attach or save. Touching danger while carrying drops the item only if the
					// danger collider's name also names that item.
					if(danger || (!winnable && rescueArea) || backG)
					{
						if(itemAttached && danger)
						{	
							if(swordGettable && activeItem.Equals("Sword"))
							{
								DropSword();
							}
							else if(eyeGettable && activeItem.Equals("Eye"))
							{
								DropEye();
							}
							else if(legGettable && activeItem.Equals("Leg"))
							{
								DropLeg();
							}
							else if(bootGettable && activeItem.Equals("Boot"))
							{
								DropBoot();
							}
							else if(bottleGettable && activeItem.Equals("Bottle"))
							{
								DropBottle();
							}
							else if(hookGettable && activeItem.Equals("Hook"))
							{
								DropHook();
							}
						}
					}
					else
					{
						// An attach collider touched while nothing is carried parents the matching
						// item to the tweezer. It also sets the tweezer's lowest point 0.1 below
						// its current height. itemAttached is set even when no item name matches.
						if(!save && attach && !itemAttached)
						{
							itemAttached = true;
							if(swordGettable && activeItem.Equals("Sword"))
							{
								sword.transform.parent = tweezer.transform;
							}
							else if(eyeGettable && activeItem.Equals("Eye"))
							{
								eye.transform.parent = tweezer.transform;
							}
							else if(legGettable && activeItem.Equals("Leg"))
							{
								leg.transform.parent = tweezer.transform;
							}
							else if(bootGettable && activeItem.Equals("Boot"))
							{
								boot.transform.parent = tweezer.transform;
							}
							else if(bottleGettable && activeItem.Equals("Bottle"))
							{
								bottle.transform.parent = tweezer.transform;
							}
							else if(hookGettable && activeItem.Equals("Hook"))
							{
								hook.transform.parent = tweezer.transform;
							}
							parented = true;
							tts.lowestCurrentPoint = tweezer.transform.position.y - 0.1f;
							Activate(activeItem);
						}
						else if(!save && rescueArea && winnable)
						{
							// A Save method calls AfterSave synchronously, which already passes
							// the turn; the resets after it prepare the next player turn.
							if(itemAttached)
							{
								if(swordGettable && activeItem.Equals("Sword"))
								{
									SaveSword();
								}
								else if(eyeGettable && activeItem.Equals("Eye"))
								{
									SaveEye();
								}
								else if(legGettable && activeItem.Equals("Leg"))
								{
									SaveLeg();
								}
								else if(bootGettable && activeItem.Equals("Boot"))
								{
									SaveBoot();
								}
								else if(bottleGettable && activeItem.Equals("Bottle"))
								{
									SaveBottle();
								}
								else if(hookGettable && activeItem.Equals("Hook"))
								{
									SaveHook();
								}
								itemAttached = false;
								activeItem = string.Empty;
								previousActiveItem = string.Empty;
								justTookTweezers = true;
							}
						}
					}
					
					// Danger with nothing parented clears all highlights and the active item.
					if(danger && !parented)
					{
						DeactivateAll();
						activeItem = string.Empty;
					}
				}
			}
		}
	}
	
	public void LeaveTheGame()
	{
		// Random.Range(1, 3) on ints gives 1 or 2, choosing one of two queued messages.
		int success = Random.Range(1, 3);
		
		if(success == 3)
		{
			success = 2;
		}
		
		if(success == 1)
		{
			QueueDisplayStringWithNumber(4963);
		}
		else
		{
			QueueDisplayStringWithNumber(4964);
		}
		
		QueueBlockTouchEvent();
		
		// "Melly" returns to room 12 and any other opponent to room 13, after 1 s; the load
		// methods unblock touch first.
		if(!opponent.Equals("Melly"))
		{
			Invoke("LoadThirteen", 1f);
		}
		else
		{
			Invoke("LoadTwelve", 1f);
		}
	}
}
