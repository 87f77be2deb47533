/*
 * Runs the volcano crater scene. Start reads saved flags and rebuilds the room for one of four
 * cases: a first visit, a return after the minigame, a return after the flashback movie, or a
 * return from the credits. RoomLoad then picks the matching cutscene. Each cutscene queues waits,
 * numbered lines, animations and wipes that run in order, and hands over to the next one through
 * QueueInvokeInThisObject or an overlay callback. Update releases distracted villains from a
 * queue, 3.5 seconds apart. Three music tracks start together in StartMusic and are switched by
 * muting and unmuting their fade controllers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class VolcanoCraterBG : BackgroundClassInteractive {

	/// <summary>
	/// These are flag keys. A villain's own key is its name plus Distracted, so a queue entry of
	/// "Baron" maps to BaronDistracted.
	/// </summary>
	private const string allVillainsBlinded = "allVillainsBlinded"; 
	private const string distracted = "Distracted"; 
	private const string BaronessDistracted = "BaronessDistracted"; 
	private const string BaronDistracted = "BaronDistracted"; 
	private const string ZandtDistracted = "ZandtDistracted"; 
		
	private bool afterMovieActive = false; // if true executes after movie stuff
    /// <summary>
    /// Start's after-minigame branch sets this so that RoomLoad plays WinMinigame. When it is true,
    /// the first-visit branch also skips the intro movie.
    /// </summary>
    private bool gotoMinigame = false;
	
	/// <summary>
	/// Time.time of the last release from distractedQueue. Update waits 3.5 seconds after this
	/// before it releases the next villain.
	/// </summary>
	public float distractedTime;
	
	/// <summary>
	/// Names of distracted villains, in the order they recover. Update plays MAlt3 on each name and
	/// clears name+Distracted, so each entry must be both an object name and one of the flag
	/// prefixes.
	/// </summary>
	public Queue<string> distractedQueue = new Queue<string>();
	
	/// <summary>
	/// The MoveObject of the Baroness and Zandt children inside Iceblock. Only Start's
	/// after-flashback branch fills these. AfterCredits1 and AfterCredits2 run their villain steps
	/// only when both are set.
	/// </summary>
	private MoveObject currentBaroness = null;
	private MoveObject currentZandt = null;
	
	/// <summary>
	/// Set once a villain has been released by the partial-queue branch. This lets the cleanup
	/// branch run only once after the queue empties.
	/// </summary>
	private bool testOnce;
	
	// Musics
	public AudioClip NormalMusic;
	public AudioClip TriumphMusic;
	public AudioClip TenseMusic;
	
    // Particle Effects
    public GameObject particles;


	/// <summary>
	/// Releases queued villains 3.5 seconds apart. Example: distractedTime is 10 and three names
	/// are queued. Until 13.5, allVillainsBlinded is held true. On the first frame after 13.5, the
	/// first name is dequeued and plays MAlt3, its flag and allVillainsBlinded are cleared, and the
	/// timer restarts. About 3.5 seconds later the second name goes through the next branch, which
	/// also sets testOnce. The third follows, and on the first frame with an empty queue all four
	/// flags are cleared once.
	/// </summary>
	public override void Update() {
		base.Update();
		
		if (distractedQueue.Count==3) { // all villains distracted
			if (Time.time-distractedTime>3.5f) {
				string aString = distractedQueue.Dequeue();
				DoAnimationForObject("MAlt3",aString);
				distractedTime = Time.time;
				SetFlag(aString+distracted,false);
				SetFlag(allVillainsBlinded,false);
			} else { // wait till timeOut
				// Raised only while all three wait, and cleared again on each release. Other code
				// therefore sees it true only during the full-house wait.
				if (!GetFlag(allVillainsBlinded)) {
					SetFlag(allVillainsBlinded,true);
				}
			}
		} else if (distractedQueue.Count>0 && Time.time-distractedTime>3.5f) { //some of them blinked
			string aString = distractedQueue.Dequeue();
			DoAnimationForObject("MAlt3",aString);
			SetFlag(aString+distracted,false);
			distractedTime = Time.time;
			SetFlag(allVillainsBlinded,false);
			testOnce=true;
		} else if (distractedQueue.Count==0 && testOnce) { // at the end of blinking: get flags into consistent state
			// Each flag is written only when it is true, so the cleanup changes only what is set.
			if (GetFlag(allVillainsBlinded)) {
				SetFlag(allVillainsBlinded,false);
			}
			if (GetFlag(BaronessDistracted)) {
				SetFlag(BaronessDistracted,false);
			}
			if (GetFlag(BaronDistracted)) {
				SetFlag(BaronDistracted,false);
			}
			if (GetFlag(ZandtDistracted)) {
				SetFlag(ZandtDistracted,false);
			}
			testOnce=false;
			
		}	
	}
	
#region Music
	// we need this sub to start all sounds at the same time
	public void StartMusic() {
		
		// Nothing starts unless all three objects and their AudioSources exist. Triumph and tense
		// start at volume 0 while normal keeps its own volume. The tracks then play in lock step,
		// and ChangeMusicTo only has to mute and unmute them.
		GameObject triumph = ObjectInteractive.theCalls.GameObjectFind("TriumphMusic");
		GameObject tense =ObjectInteractive.theCalls.GameObjectFind("TenseMusic");
		GameObject normal = ObjectInteractive.theCalls.GameObjectFind("BGSound");
		
		if (triumph && tense && normal) {	
			AudioSource aSource1 = triumph.GetComponent<AudioSource>();
			AudioSource aSource2 = normal.GetComponent<AudioSource>();
			AudioSource aSource3 = tense.GetComponent<AudioSource>();
		
			if (aSource1 && aSource2 && aSource3) {
				aSource1.volume=0f;
				aSource3.volume=0f;
				
				aSource1.mute=false;
				aSource3.mute=false;
				aSource2.mute=false;
				
				aSource1.Play();
				aSource2.Play();
				aSource3.Play();
			}
		}
	}
	
	// better name the music exactly
	// SONG: name in call
	// ------------
	// none			"None"
	// Normal		"Normal"
	// Tense		"Tense"
	// Triumph		"Triumph"
	
	public void ChangeMusicTo(string name, bool immediately = true) { // instant change at the moment
		
		// Names are matched by case-sensitive substring, and the first matching branch wins:
		// "Triumph" hits rium, "Tense" hits ense, "Normal" hits ormal and "None" hits one. A name
		// that matches none of these leaves every track unchanged. Each track is handled on its
		// own, so a missing object or AudioFadeController skips only that track.
		GameObject triumph = ObjectInteractive.theCalls.GameObjectFind("TriumphMusic");
		GameObject tense =ObjectInteractive.theCalls.GameObjectFind("TenseMusic");
		GameObject normal = ObjectInteractive.theCalls.GameObjectFind("BGSound");
		
		if (name.Contains("rium")) {
			if (triumph) {
				AudioFadeController aController = triumph.GetComponent<AudioFadeController>();
				if (aController) {
					aController.Unmute();
				}
			}
			if (tense) {
				AudioFadeController aController = tense.GetComponent<AudioFadeController>();
				if (aController) {
					aController.Mute();
				}
			}
			if (normal) {
				AudioFadeController aController = normal.GetComponent<AudioFadeController>();
				if (aController) {
					aController.Mute();
				}
			}
		} else if (name.Contains("ense")) {
			if (triumph) {
				AudioFadeController aController = triumph.GetComponent<AudioFadeController>();
				if (aController) {
					aController.Mute();
				}
			}
			if (tense) {
				AudioFadeController aController = tense.GetComponent<AudioFadeController>();
				if (aController) {
					aController.Unmute();
				}
			}
			if (normal) {
				AudioFadeController aController = normal.GetComponent<AudioFadeController>();
				if (aController) {
					aController.Mute();
				}
			}
		} else if (name.Contains("ormal")) {
			if (triumph) {
				AudioFadeController aController = triumph.GetComponent<AudioFadeController>();
				if (aController) {
					aController.Mute();
				}
			}
			if (tense) {
				AudioFadeController aController = tense.GetComponent<AudioFadeController>();
				if (aController) {
					aController.Mute();
				}
			}
			if (normal) {
				AudioFadeController aController = normal.GetComponent<AudioFadeController>();
				if (aController) {
					aController.Unmute();
				}
			}
		} else if (name.Contains("one")) {
			if (triumph) {
				AudioFadeController aController = triumph.GetComponent<AudioFadeController>();
				if (aController) {
					aController.Mute();
				}
			}
			if (tense) {
				AudioFadeController aController = tense.GetComponent<AudioFadeController>();
				if (aController) {
					aController.Mute();
				}
			}
			if (normal) {
				AudioFadeController aController = normal.GetComponent<AudioFadeController>();
				if (aController) {
					aController.Mute();
				}
			}
		}
    }

    
#endregion
	
#region LocketSubs
	
	/// <summary>
	/// Queues a one-second pause and five lines, then raises canCloseLocketNow. The flag is queued
	/// behind the lines, so CloseLocket does nothing until they have all played.
	/// </summary>
	public void OpenLocket() {
		QueueWait(1f);
		QueueDisplayStringWithNumber(4417);
		QueueDisplayStringWithNumber(4418);
		QueueDisplayStringWithNumber(4419);
		QueueDisplayStringWithNumber(4420);
		QueueDisplayStringWithNumber(4421);
		QueueSetFlag("canCloseLocketNow",true);
	}
	
	public void CloseLocket() {
		// Until the flag is set this does nothing, which keeps the overlay open during the lines.
		// ShowLocket loads the overlay under the same name and registers AfterLocket as its
		// callback.
		if (GetFlag("canCloseLocketNow")) {
			
			GameObject locketOverlay = ObjectInteractive.theCalls.GameObjectFind("Closeup Locket New");
			if (locketOverlay) {
				// try looking at type NCGUIOverlay:
				NCGUIOverlay overlayScript= locketOverlay.GetComponent<NCGUIOverlay>();
				if (overlayScript) {
					overlayScript.TryPopOverlay();
				}
			}
			
		}
	}
	
#endregion
	
    /// <summary>
    /// Clears the three distraction flags on every entry, because distractedQueue starts empty on
    /// each load.
    /// </summary>
    void Start()
	{
		SetFlag(BaronessDistracted,false);
		SetFlag(BaronDistracted,false);
		SetFlag(ZandtDistracted,false);
		
        // Activates Particle Effects if game is in full quality
        if (particles && ObjectInteractive.theAppInfos.GetQualityLevel() > 1) {
            particles.SetActive(true);
        }
		
		// activates Bridge if it was demolished
		if (GetFlag("BridgeDemolished")){
			ObjectInteractive.theCalls.ChangeAnimationOfObject("ModifiedIdle","Bridge", false);
		}
		// Branch order matters. A first visit needs beenInVolcanoBefore, hadFlashback and
		// seenCredits all false. Otherwise hadFlashback beats winMinigame, and with neither set
		// the puzzle flags are reset. Example: with hadFlashback and winMinigame both true, the
		// after-movie branch runs.
		bool minigameFlag = GetFlag("winMinigame");
		bool afterMovieFlag = GetFlag("hadFlashback");
		bool creditsFlag = GetFlag("seenCredits");

		if (!GetFlag("beenInVolcanoBefore") && !afterMovieFlag && !creditsFlag) 
		{ // first time here show movie
	
			// Set before the movie plays, so every later load takes the else branch even when no
			// other flag is set.
			SetFlag("beenInVolcanoBefore", true);

            // if coming back from minigame, do not show movie
            if (!gotoMinigame) {
                DoAnimationForObject("Upward", "Nelly");
                QueueAnimationForProtagonist("DisplaySpecialItem");

                QueueWait(1f);		
                ObjectInteractive.theGui.ShowVideo("volcano");
            }
		}
		else
		{ // this is not the first time player is here, file has been saved bevore
			// Every return visit starts all three tracks, so any later ChangeMusicTo has tracks to
			// switch between.
			StartMusic();
			
            if (afterMovieFlag){ // show after movie status
				// Pull tabs are hidden in both restored end states.
				NCGUI.SetPullTabsActiveState(false);

                if (GetFlag("chestOpen"))
                {
                    ObjectInteractive.theCalls.MakeVisible("LidOpen");
                    ObjectInteractive.theCalls.MakeInvisible("LidClosed",true);
                }
                ChangeMusicTo("Triumph",true);
				
				// Rebuilds the solved puzzle. Each stalactite is shown plugged with its falling
				// version hidden, and the vents get their filled animations.
				MakeVisible("stalac0plug");
				MakeInvisible("stalac_0_fall",true);
				ObjectInteractive.theCalls.ChangeAnimationOfObject("SecondModifiedInteract","VentLeft", false);
				MakeVisible("stalac1plug");
				MakeInvisible("stalac_1_fall",true);
				MakeVisible("stalac2plug");
				MakeInvisible("stalac_2_fall",true);
				ObjectInteractive.theCalls.ChangeAnimationOfObject("SecondModifiedInteract","VentRight1", false);
				MakeVisible("stalac3plug");
				MakeInvisible("stalac_3_fall",true);
				ObjectInteractive.theCalls.ChangeAnimationOfObject("SecondModifiedInteract","VentRight2", false);
				ObjectInteractive.theCalls.ChangeAnimationOfObject("ModifiedInteract","VentMiddle", false);
				ObjectInteractive.theCalls.MakeVisible("Iceblock");
				ObjectInteractive.theCalls.MakeVisible("IceDebris");
				ObjectInteractive.theCalls.MakeVisible("IceGlint");
				
                // Puts Nelly, Baron and the Professor where the after-flashback dialogue expects
                // them.
                BeamAndResetNellyToPositionWithSize(new Vector3(0.690f,-4.43f,22f), 0.65f);
                BeamObjectToPositionWithSize("Baron",new Vector3((-6.02f),-3.79f,+22f),0.68f);
                BeamObjectToPositionWithSize("Professor",new Vector3(-3.01f,-4.6f,22f),0.75f);
                ObjectInteractive.theCalls.MakeVisible("Baron");
				EnableHotspotForObjectName("Baron");
                ObjectInteractive.theCalls.MakeVisible("Professor");
                ObjectInteractive.theCalls.ChangeAnimationOfObject("LeftUpward","Professor", false);
				DoAnimationForObject("Downward","Nelly");
                DoAnimationForObject("Alt1","Baron");
				
				DoAnimationForObject("ModifiedInteract","Iceblock");
				DoAnimationForObject("ModifiedInteract","IceDebris");
				DoAnimationForObject("SecondModifiedInteract","IceGlint");
				DoAnimationForObject("ModifiedIdle","Bridge");
				
				// The standalone Baroness and Zandt are moved and then deactivated. In this state
				// their copies inside Iceblock stand for them.
				GameObject baronesObject = ObjectInteractive.theCalls.GameObjectFind("Baroness");
                if (baronesObject != null) {
                    baronesObject.transform.position = new Vector3(-7.298f,0.726f, +22f);
					baronesObject.SetActive(false);
                }
				
				GameObject zandtObject = ObjectInteractive.theCalls.GameObjectFind("Zandt");
                if (zandtObject != null) {
                    zandtObject.transform.position = new Vector3(-6.59f,0f, +22f);
                    zandtObject.SetActive(false);
				}
				
				// Looks for inactive Iceblock children whose names contain Baroness or Zandt. Each
				// match is activated with its Renderer disabled, so it exists but is not drawn.
				// Its MoveObject is kept for the credits dialogue, where QueueMakeVisible shows
				// it.
				GameObject iceBlock = ObjectInteractive.theCalls.GameObjectFind("Iceblock");
				if (iceBlock!=null) {				
					foreach(Transform item in iceBlock.transform) {
						
						if (item!=null) {
							GameObject anObject = item.gameObject;
							if (!anObject.activeSelf) {
								if (anObject.name.Contains("Baroness") || anObject.name.Contains("Zandt")) {
									anObject.SetActive(true);
									if (anObject.name.Contains("Baroness")) {
										currentBaroness = anObject.GetComponent<MoveObject>();
									} else if (anObject.name.Contains("Zandt")) {
										currentZandt = anObject.GetComponent<MoveObject>();
									}
									anObject.GetComponent<Renderer>().enabled=false;
								}
							}
						}
					}
				}
				// On a return from credits, touch input is blocked and the characters are hidden.
				// The ice is hidden only if both villain copies were found, so AfterCredits2,
				// which RoomLoad picks for this case, starts with only the villains left to
				// reveal.
				if (creditsFlag == true) {
					// account for villains only being invisible on return from credits
                    ObjectInteractive.theCalls.BlockTouchEvents();
					MakeInvisible("Nelly", true);
					MakeInvisible("Professor",true);
					MakeInvisible("Baron",true);
					
					MakeInvisible("SwordGlint", true);
					if (currentZandt!=null && currentBaroness!=null) {
						MakeInvisible("Iceblock",true);
						MakeInvisible("IceDebris",true);
						MakeInvisible("IceGlint",true);
						DoAnimationForObject("Appear","IceGlint");
					}
				}
            }else if (minigameFlag) { // show after min-game status
				
                // Same solved-puzzle state as the after-movie branch, but without the ice and
                // character setup, which WinMinigame queues itself.
                NCGUI.SetPullTabsActiveState(false);

                if (GetFlag("chestOpen"))
                {
                    ObjectInteractive.theCalls.MakeVisible("LidOpen");
                    ObjectInteractive.theCalls.MakeInvisible("LidClosed",true);
                }
				MakeVisible("stalac0plug");
				MakeInvisible("stalac_0_fall",true);
				ObjectInteractive.theCalls.ChangeAnimationOfObject("SecondModifiedInteract","VentLeft", false);
				MakeVisible("stalac1plug");
				MakeInvisible("stalac_1_fall",true);
				MakeVisible("stalac2plug");
				MakeInvisible("stalac_2_fall",true);
				ObjectInteractive.theCalls.ChangeAnimationOfObject("SecondModifiedInteract","VentRight1", false);
				MakeVisible("stalac3plug");
				MakeInvisible("stalac_3_fall",true);
				ObjectInteractive.theCalls.ChangeAnimationOfObject("SecondModifiedInteract","VentRight2", false);
				ObjectInteractive.theCalls.ChangeAnimationOfObject("ModifiedInteract","VentMiddle", false);
				
				BeamAndResetNellyToPositionWithSize(new Vector3(8.3f,-3.23f,22f), 0.65f);
                // Beam Nelly to normal state position
				gotoMinigame = true;
            }
            else { // all flags reset: first start
				// With neither hadFlashback nor winMinigame set, the locket is removed and every
				// puzzle flag is cleared, so the room can be played from scratch.
				RemoveFromInventory("Locket");
				ChangeMusicTo("Normal",true);
				
                SetFlag("minigameRunning",false);
                SetFlag("rayGunning",false);
				SetFlag(BaronessDistracted, false);
				SetFlag(BaronDistracted, false);
				SetFlag(ZandtDistracted, false);
				SetFlag("standOff",false);
				
				SetFlag("vent1filled",false);
				SetFlag("vent2filled",false);
				SetFlag("vent3filled",false);
				SetFlag("vent4filled",false);
				SetFlag("chestOpen", false);
				SetFlag("BridgeDemolished",false);
				SetFlag("droppedFirstStalag",false);
				SetFlag("droppedSecondStalag",false);
				SetFlag("droppedThirdStalag",false);
				SetFlag("droppedFourthStalag",false);
				SetFlag("vent3NearlyFilled", false);
            }
			
		}
		

    }
	
	/// <summary>
	/// Picks one cutscene, and the first true check wins. hadFlashback together with seenCredits
	/// leads to AfterCredits2. hadFlashback alone leads to AfterFlashback.
	/// </summary>
	public override void RoomLoad() {
        bool creditsFlag = GetFlag("seenCredits");
        if (afterMovieActive) { // after VC flashback
            AfterMovie();
		} else if (gotoMinigame) { // after VC minigame
			WinMinigame();
		} else if (GetFlag("hadFlashback") && !creditsFlag) { // after VC movie
			AfterFlashback();
        }  else if (creditsFlag) { // after credits
            AfterCredits2();
        }
	}
	
	
	
	/// <summary>
	/// seenCredits is set before the level load, so on the way back Start and RoomLoad take the
	/// after-credits path.
	/// </summary>
	public void ShowCredits() {
		
        ObjectInteractive.theCalls.SetFlag("seenCredits", true);
		ObjectInteractive.TheBgEvents.LoadLevelForApp(41);
	}
	
	/// <summary>
	/// Credits wrap-up. It stops the ImageParts animator and the credits song, restarts BGSound at
	/// volume 0, and shows two thanks subtitles for some languages. It then plays a voice effect,
	/// fades, and hands over to CloseOverlay.
	/// </summary>
	public void AfterCredits1() {
        GameObject debris = ObjectInteractive.theCalls.GameObjectFind("ImageParts");
        if (debris) {
            Animator debrisAnim = debris.GetComponent<Animator>();
            if (debrisAnim) {
                debrisAnim.enabled = false;
            }
        }

        GameObject creditsMusic = ObjectInteractive.theCalls.GameObjectFind("Credits Song");
		if (creditsMusic) {
			AudioSource soundEffect = creditsMusic.GetComponent<AudioSource>();
			if (soundEffect) {
				soundEffect.enabled=false;
			}
		}
		GameObject caveMusic = ObjectInteractive.theCalls.GameObjectFind("BGSound");
		if (caveMusic) {
			AudioSource soundEffect = caveMusic.GetComponent<AudioSource>();
			if (soundEffect) {
				soundEffect.enabled=true;
				soundEffect.volume = 0;
				soundEffect.Play();
			}
		}
		
		// Spanish, French and Italian always get the two lines. English or German get them only
		// when English is chosen on a device not set to English, or when the sound volume is below
		// 1. So German at full volume shows none, and so does any other language code.
		string l = PersistentScript.GetStaticSystemLanguage();
		
		if(!l.Equals("EN") && !l.Equals("DE")){ 
						
			if(l.Equals("ES")){ 
				NCGUI.PushSubtitleLine(FileLoader.GetLineContent(4844), 2.5f);//Special thanks
				NCGUI.PushSubtitleLine(FileLoader.GetLineContent(4845), 3.0f);//For Spanish, Chinese, Italian And French Translations
				}
				
				else if(l.Equals("FR")){ 
				NCGUI.PushSubtitleLine(FileLoader.GetLineContent(4844), 2.5f);//Special thanks
				NCGUI.PushSubtitleLine(FileLoader.GetLineContent(4845), 3.0f);//For Spanish, Chinese, Italian And French Translations
				}
				else if(l.Equals("IT")){
				NCGUI.PushSubtitleLine(FileLoader.GetLineContent(4844), 2.5f);//Special thanks
				NCGUI.PushSubtitleLine(FileLoader.GetLineContent(4845), 3.0f);//For Spanish, Chinese, Italian And French Translations
				}
		
		}

		
		else
			if((l.Equals("EN") && Application.systemLanguage != SystemLanguage.English) || PersistentScript.VolumeSound < 1){ 
			NCGUI.PushSubtitleLine(FileLoader.GetLineContent(4844), 2.5f);//Special thanks
			NCGUI.PushSubtitleLine(FileLoader.GetLineContent(4845), 3.0f);//For Spanish, Chinese, Italian And French Translations
			}
		
		QueueBlockTouchEvent();
		// Waits 6 seconds when no EffectsPlayer is found. Otherwise the wait equals the clip
		// length, so the next steps begin after the voice ends.
		float length = 6f;
		
		EffectsPlayer sp=ObjectInteractive.persist.GetComponent<EffectsPlayer>();//use method from effects player	
		string preCreditsSound = "SebnPostCred";
			// German audio picks the DE variant of the effect.
			if (ObjectInteractive.theAppInfos.GetTheAudioLanguage().Equals("DE")) { 
				preCreditsSound = "SebnPostCredDE";
			}
		if(sp){															
			length=sp.GetEffectsLength(preCreditsSound);
		}
		
		QueueDoSoundEffect(preCreditsSound);
		QueueWait(length); 
        
		QueueMakeInvisibleByName("SwordGlint");
		
		// The ice changes only when Start found both villain copies.
		if (currentZandt!=null && currentBaroness!=null) {
			QueueMakeInvisibleByName("Iceblock");
			QueueMakeVisibleByName("IceDebris");
			QueueMakeVisibleByName("IceGlint");
			QueueAnimationWithNameForObjectName("Appear","IceGlint");
		}
		QueueWipe("fade",1f,false);
		QueueWait(1);
		// Invoked through the queue, so the overlay closes only after the fade and the wait.
		QueueInvokeInThisObject("CloseOverlay");
		
	}
	
	/// <summary>
	/// Pops the credits overlay and queues the wipe again with its last flag reversed. It then
	/// moves into AfterCredits2, whose steps queue up behind that wipe.
	/// </summary>
	public void CloseOverlay() {
		GameObject creditsOver = ObjectInteractive.theCalls.GameObjectFind("CreditsOverlayFromVolcano");
		if (creditsOver) {
			NCGUIOverlay creditsOverlay = creditsOver.GetComponent<NCGUIOverlay>();
			if (creditsOverlay) {
				creditsOverlay.TryPopOverlay();
			}
		}
		
		QueueWipe("fade",1f,true);
		AfterCredits2(); // small bubble, wait, then go on
	}
	
	/// <summary>
	/// Final scene. It turns on the ambient sound and plays BGSound at 0.4, and the two villains
	/// trade four lines. The snowbirds then appear and QuitGame is queued.
	/// </summary>
	public void AfterCredits2() {
		QueueBlockTouchEvent();
	
		GameObject backgroundMusic = ObjectInteractive.theCalls.GameObjectFind("AmbientSound");
		if (backgroundMusic) {
			AudioSource soundEffect = backgroundMusic.GetComponent<AudioSource>();
			if (soundEffect) {
				soundEffect.enabled=true;
			}
		}
		GameObject caveMusic = ObjectInteractive.theCalls.GameObjectFind("BGSound");
		if (caveMusic) {
			AudioSource soundEffect = caveMusic.GetComponent<AudioSource>();
			if (soundEffect) {
				soundEffect.enabled=true;
				soundEffect.volume=0.4f;
				soundEffect.Play();
			}
		}
		
		// Each villain is shown, speaks after 0.2 seconds, and is hidden again. After the last
		// line Zandt stays visible.
		if (currentZandt!=null && currentBaroness!=null) {
		// add some dialogue
			QueueMakeVisible(currentBaroness);
			QueueWait(0.2f);
			QueueDisplayStringWithNumber(4339);
			QueueMakeInvisible(currentBaroness);
		// -- next sequence --
			QueueMakeVisible(currentZandt);
			QueueWait(0.2f);
			QueueDisplayStringWithNumber(4340);
			QueueMakeInvisible(currentZandt);
		// -- next sequence --
			QueueMakeVisible(currentBaroness);
			QueueWait(0.2f);
			QueueDisplayStringWithNumber(4341);
			QueueMakeInvisible(currentBaroness);
		// -- next sequence --
			QueueMakeVisible(currentZandt);
			QueueWait(0.2f);
			QueueDisplayStringWithNumber(4342);
		}

        QueueBlockTouchEvent();
        QueueWait(0.25f);

        // Let show up Ice-Birds :-)
		QueueMakeVisibleByName("Snowbirds");
		QueueWait(0.1f);
		QueueDoSoundEffect("snowbird_hit");
        QueueAnimationWithNameForObjectName("Interact", "Snowbirds");
        QueueWait(0.5f);
        QueueDisplayStringWithNumber(4343);
        QueueWait(0.5f);
        QueueBlockTouchEvent();
        // Invoked through the queue, so quitting waits for the last line.
        QueueInvokeInThisObject("QuitGame");
    }
	
	/// <summary>
	/// Starts all tracks and blocks touch input at once rather than through the queue. Input stays
	/// off until the queued unblock after the two lines and the achievement.
	/// </summary>
	public override void AfterMovie() {
        StartMusic();

        ObjectInteractive.theCalls.BlockTouchEvents();
        QueueAnimationForProtagonist("Downward");
        QueueWait(1);

        QueueDisplayStringWithNumber(4314);
        QueueDisplayStringWithNumber(4315);
        QueueReportAchievement("Old Geyser");
        QueueUnblockTouchEvent();
    }
	
	/// <summary>
	/// Writes PlayerPrefs keys that mark the game as finished and no longer continuable. It then
	/// queues a level load: level 42 with 0.5 on mobile, and level 0 with 3 elsewhere.
	/// </summary>
	public void QuitGame() {
        QueueBlockTouchEvent();
		PlayerPrefs.SetInt("ContinueGamePossible",0);
		PlayerPrefs.SetInt("justFinishedGame", 1);
		PlayerPrefs.SetInt("startMenuSeen", 0 );
		PlayerPrefs.SetInt("goToStartMenu",1);
		PlayerPrefs.SetInt("justQuitGame",1);
		System.GC.Collect();
		if(PersistentScript.MobilePlatform){ 
		ObjectInteractive.theCalls.QueueLevelLoad(42, 0.5f);//load game (version on mobile)
		}else{ 
		ObjectInteractive.theCalls.QueueLevelLoad(0, 3);//load game (version on pc)
		}

    }
	
	public void DoFallSound() {
		VillainsFallSound();
	}
	
	/// <summary>
	/// The direct calls here (cursor, flags, light ray, villains' MAlt3, fall sound, bridge) take
	/// effect at once, and the queued steps run after them in order. winMinigame is saved so a
	/// later load rebuilds this state in Start.
	/// </summary>
	public void WinMinigame() {
		ObjectInteractive.theGui.ChangeToRegularCursor();
		
		NCGUI.SetPullTabsActiveState(false);
		ChangeMusicTo("Triumph", false);
        SetFlag("minigameRunning",false);
		SetFlag("winMinigame",true);
        // Enable nelly mover
        MoveObject nelly = GetNellyMover();
        // Nelly's mover is enabled only when one is found.
        if ( nelly != null)
            nelly.enabled = true;

        MakeInvisible("PeekABoo",true);
        ObjectInteractive.theCalls.BlockTouchEvents();

        GameObject light = ObjectInteractive.theCalls.GameObjectFind("Light");
        if (light)
        {
            VCLightScript lightScript = light.GetComponent<VCLightScript>();
            if (lightScript)
            {
                lightScript.DeactivateRay();
            }
        }
        DoAnimationForObject("MAlt3","Baron");
        DoAnimationForObject("MAlt3","Baroness");
        DoAnimationForObject("MAlt3","Zandt");
		DoFallSound();
        DoAnimationForObject("Interact","Bridge");
		QueueWait(0.4f);
		
		QueueAnimationForProtagonist("ModifiedIdle");// hurra
		QueueWait(3);// wait for animation to finish
		
		// The clock wipe hides the rebuild: villains switch to MAlt1, the ice appears, characters
		// are beamed and the camera is locked before the wipe back in.
		QueueClockWipeOut(1);
		QueueWait(1);
		
		QueueAnimationWithNameForObjectName("MAlt1","Baron");
		QueueAnimationWithNameForObjectName("MAlt1","Baroness");
		QueueAnimationWithNameForObjectName("MAlt1","Zandt");
		
		QueueMakeVisibleByName("Iceblock");
        QueueMakeVisibleByName("IceGlint");
		QueueMakeVisibleByName("IceDebris");
		QueueAnimationWithNameForObjectName("Appear","IceGlint");
		
		QueueBeamAndResetNellyToPositionWithSize(new Vector3(1.9f,-3.85f,22f), 0.65f);
		QueueBeamObjectToPositionWithSize("Professor",new Vector3(-12.82f,-4.27f,22f),0.75f);
		QueueBeamCamera(new Vector3(-1.73f, 0f, 2f));
        ObjectInteractive.theCalls.QueueBlockCameraMovements();
        QueueBeamObjectToPositionWithSize("Baron",new Vector3(-6.02f,-3.79f,22f),0.68f);
		QAnimForProtagonist("LeftUpward");
		QAnimForProtagonist("Idle");
		QueueWait(1);
		QueueDoSoundEffect("tada","Bridge2Sound");
		QueueClockWipeIn(1);
		QueueWait(0.5f);
		QAnimForObjectName("MAlt2","Iceblock");
		
		QAnimForProtagonist("Interact");
		QueueWait(0.5f);
		QueueAnimationForProtagonist("Downward");
	   QueueDisplayStringWithNumber(4402);
       // The start point matches the earlier beam target (1.9, -3.85), so Nelly walks from where
       // she was placed to (0.76, -4.39).
       MoveNellyToPositionFromStart(new Vector3(0.76f, -4.39f, 22f),new Vector3(1.9f, -3.85f, 22f));
        QueueBeamCamera(new Vector3(-1.73f, 0f, 2f));
		// start moving to DisplayIceBlock state
	
	QueueAnimationForProtagonist("LeftDownward");
		QueueDisplayStringWithNumber(4403);
		QAnimForObjectName("Talk","Iceblock");
		QueueDisplayStringWithNumber(4404);
		QAnimForObjectName("Idle","Iceblock");
        QueueDisplayStringWithNumber(4405);
        QueueWait(1);
        QueueAnimationForProtagonist("Downward");
        QueueDisplayStringWithNumber(4406);
        QueueDisplayStringWithNumber(4407);
        QueueMakeVisibleByName("Professor");
        QueueDisplayStringWithNumber(4408);
        
        QueueAnimationWithNameForObjectName("Right","Professor");
        QueueAnimationWithNameForObjectName("Walk","Professor");
        // A blocking move, so the Professor's Idle and facing steps queue up behind his arrival.
        QueueMoveObjectToPositionBlocking("Professor", new Vector3(-3.01f,-4.55f,22f), 2.4f);
        QueueAnimationWithNameForObjectName("Idle","Professor");
        QueueAnimationWithNameForObjectName("RightDownward","Professor");
        QueueAnimationForProtagonist("LeftDownward");
        // knowsLocket is raised in the queue, just before the lines that follow.
        QueueSetFlag("knowsLocket",true);
        QueueDisplayStringWithNumber(4409);
        QueueDisplayStringWithNumber(4410);
        QueueDisplayStringWithNumber(4411);
        QueueDisplayStringWithNumber(4412);
        QWait(0.5f);
        QueueDisplayStringWithNumber(4413);
        QueueDisplayStringWithNumber(4414);
        QueueDisplayStringWithNumber(4415);
        QueueAnimationForProtagonist("DisplayItem");
        QueueWait(1.5f);
        QueueAnimationForProtagonist("Idle");
        QueueDisplayStringWithNumber(4416);
        QueueUnblockTouchEvent();
        // Opens the locket overlay once all the queued lines are done.
        QueueInvokeInThisObject("ShowLocket");
	}

    private void FadeOutBloodbeard() {
        ObjectInteractive.theCalls.FadeOutObject("Bloodbeard");
    }
	
	private void ShowLocket() { // Interactive Overlay with locket view
		NCGUI.OverlayCallback Callback= new NCGUI.OverlayCallback(AfterLocket);
    	NCGUI.LoadAndShowOverlayFromResources("Closeup Locket New", Callback);
	}
	
	private void HideLocket() {
		NCGUI.ClearOverlay(false);
	}
	
	/// <summary>
	/// Continues after the locket overlay with three lines and the hand-over animations for Nelly
	/// and the Professor. Bloodbeard is then invoked through the queue.
	/// </summary>
	public void AfterLocket() {
		QueueBlockTouchEvent();
        QueueDisplayStringWithNumber( 4422);
        QueueDisplayStringWithNumber(4423);
		
        QueueWait(0.25f);
        
        QueueDisplayStringWithNumber(4424);
		
		QueueAnimationForProtagonist("SMAlt3");
                
        // Professor gives the locket to nelly
        QueueAnimationWithNameForObjectName("Interact","Professor");
                
        QWait(0.1f);
        
        QueueInvokeInThisObject("Bloodbeard");
	}
	
	/// <summary>
	/// Sorting order 103 puts the Professor in front of lower-ordered objects in his layer during
	/// the vision. ProfToBack sets it back to 30.
	/// </summary>
	public void ProfToFront() {
		ObjectInteractive.theCalls.SetSortingLayerOrderByName(103,"Professor");
	}
	public void ProfToBack() {
		ObjectInteractive.theCalls.SetSortingLayerOrderByName(30,"Professor");
	}
	
	/// <summary>
	/// Fades out, swaps Nelly for Whiteness and Bloodbeard, and fades in. It holds 5 seconds while
	/// both play MAlt1 and then MAlt2, fades out, undoes the swap, fades in, and queues
	/// AfterLocket2. The sorting changes are invoked through the queue so they happen while the
	/// screen is faded.
	/// </summary>
	public void Bloodbeard() {
		
		QueueBlockTouchEvent();
		
		ObjectInteractive.theCalls.QueueWipe("fade",1, false, true);
		QueueWait(1);
		QueueMakeVisibleByName("Whiteness");
		QueueMakeVisibleByName("Bloodbeard");
		QueueMakeInvisibleByName("Nelly");
		QueueInvokeInThisObject("ProfToFront");
		QueueAnimationWithNameForObjectName("MAlt1","Bloodbeard");
		
		QueueAnimationWithNameForObjectName("MAlt1","Professor");
		ObjectInteractive.theCalls.QueueWipe("fade",1, true, true);
		QueueWait(5);
		QueueAnimationWithNameForObjectName("MAlt2","Bloodbeard");
		
		QueueAnimationWithNameForObjectName("MAlt2","Professor");
		ObjectInteractive.theCalls.QueueWipe("fade",1, false, true);
		QueueWait(1);
		QueueMakeInvisibleByName("Whiteness");
		QueueMakeInvisibleByName("Bloodbeard");
		QueueInvokeInThisObject("ProfToBack");
		QueueAnimationWithNameForObjectName("MAlt3","Bloodbeard");
		QueueMakeVisibleByName("Nelly");
		ObjectInteractive.theCalls.QueueWipe("fade",1, true, true);
		QueueInvokeInThisObject("AfterLocket2");
		
	}
	
	/// <summary>
	/// A parameterless wrapper, so enabling the hotspot can be queued by name.
	/// </summary>
	public void EnableBaronHS() {
		EnableHotspotForObjectName("Baron");
	}

        /// <summary>
        /// The Baron appears and his hotspot is enabled at that point in the queue, and the ice
        /// plays Interact. The Professor steps back and turns, tense music starts, the Baron's
        /// dialogue runs, and the queue ends with a load of level 34.
        /// </summary>
        public void AfterLocket2() {
            QueueBlockTouchEvent();
            QueueWait(2);
            
            QueueDisplayStringWithNumber(4425);
            QueueMakeVisibleByName("Baron");
            QueueInvokeInThisObject("EnableBaronHS");
            QAnimForObjectName("Interact","Iceblock");
            QAnimForObjectName("Interact","IceGlint");
			QAnimForObjectName("Interact","IceDebris");
            QAnimForObjectName("SMAlt3","Baron");
            QueueWait(1);
            QueueAnimationWithNameForObjectName("Alt1","Professor");
            
            QueueDoStepBackwardsToPositionWithSize(new Vector3(1.3f,-4.26f,22f), 0.7f, 0.5f);
            QueueWait(0.1f);
            QueueAnimationWithNameForObjectName("LeftUpward","Professor");
            QueueChangeActiveSide("Professor", "Left");
            QueueWait(1);
            
            QueueInvokeInThisObject("TenseMusics");
            QueueWait(0.5f);
		QueueBlockTouchEvent();
	
	QueueDisplayStringWithNumber(4426);
	
	
	QueueDisplayStringWithNumber(4427);
	
	QueueAnimationWithNameForObjectName("Interact","Baron");
	
	QueueDisplayStringWithNumber(4428);
	QueueDisplayStringWithNumber(4429);
	
	QueueAnimationWithNameForObjectName("Interact","Baron");
	
	QueueDisplayStringWithNumber(4430);
	QueueDisplayStringWithNumber(4431);
	QueueDisplayStringWithNumber(4432);
    QueueBlockTouchEvent();
	QueueAnimationWithNameForObjectName("Interact","Baron");
	
	QueueDisplayStringWithNumber(4433);
	QueueDisplayStringWithNumber(4434);
	
	QueueAnimationWithNameForObjectName("Interact","Baron");
	
	QueueDisplayStringWithNumber(4435);
	QueueDisplayStringWithNumber(4436);
	
	
	QueueDisplayStringWithNumber(4437);
	
	QueueDisplayStringWithNumber(4438);
	
	
	QueueDisplayStringWithNumber(4439);
	
	QueueDisplayStringWithNumber(4440);
	
	QueueLevelLoad(34);
    }
	
	/// <summary>
	/// Runs when hadFlashback is set and the credits have not been seen. It plays dialogue, the
	/// sword glint and an achievement. It then stops BGSound and invokes ShowCredits from the
	/// queue, and ShowCredits sets seenCredits so the next load takes the credits path.
	/// </summary>
	private void AfterFlashback() {
	QueueBlockTouchEvent();	
	
	    QueueChangeActiveSide("Professor", "Left");
        QueueWait(1);
         QueueBlockCameraMovements();
	QueueDisplayStringWithNumber(4317);
	
	QAnimForProtagonist("LeftDownward");
	
	QWait(0.5f);
	
	QueueDisplayStringWithNumber(4318);
	
	QueueDisplayStringWithNumber(4319);
	
	QueueAnimationWithNameForObjectName("Alt1","Baron");
	
	QueueWait(1.5f);
        QueueDisplayStringWithNumber(4320);
       
	
	QueueDisplayStringWithNumber(4321);
	
        QueueDisplayStringWithNumber(4322);
        QueueDisplayStringWithNumber(4323);
        QueueChangeActiveSide("Professor", "Right");
        QueueAnimationWithNameForObjectName("RightDownward","Professor");
	
	QWait(0.1f);
	
	QueueDisplayStringWithNumber(4324);
        
        QueueDisplayStringWithNumber(4325);
        QueueDisplayStringWithNumber(4326);
	
	QueueAnimationWithNameForObjectName("Alt2","Baron");
	
	QueueDisplayStringWithNumber(4327);
	
	QueueDisplayStringWithNumber(5090);
	
	QueueDisplayStringWithNumber(4328);
	
	QueueDisplayStringWithNumber(4329);
	
	QueueDisplayStringWithNumber(4330);
	
	QueueDisplayStringWithNumber(4331);
	
	QueueDisplayStringWithNumber(4332);
	
	QueueDisplayStringWithNumber(4333);
	
	QueueDisplayStringWithNumber(4334);
	
	QueueDisplayStringWithNumber(4335);
	
	QueueDisplayStringWithNumber(4336);
	QueueDisplayStringWithNumber(4337);
        QAnimForProtagonist("Downward");
		QWait(0.2f);
	QueueAnimationForProtagonist("DisplaySpecialItem");
	QWait(1);
	QueueMakeVisibleByName("SwordGlint");
	QueueAnimationWithNameForObjectName("Interact","SwordGlint");
	QueueDisplayStringWithNumber(4338);
	QueueReportAchievement("New Navigator");
	QueueWait(0.8f);

	QueueAnimationForProtagonist("Alt1");
	QueueWait(1f);

	QueueDisplayStringWithNumber(5045);
	
	QueueWait(0.3f);
	QueueAnimationForProtagonist("Alt2");
		
        QueueInvokeInThisObject("EndBGSound");
        
	QueueWait(0.5f);
	
	QueueInvokeInThisObject("ShowCredits");
        
    }

        /// <summary>
        /// Disables the AudioSource instead of muting it. AfterCredits1 and AfterCredits2 enable it
        /// again.
        /// </summary>
        public void EndBGSound() {
        GameObject backgroundMusic = ObjectInteractive.theCalls.GameObjectFind("BGSound");
        if (backgroundMusic) {
           AudioSource soundEffect = backgroundMusic.GetComponent<AudioSource>();
           if (soundEffect) {
              soundEffect.enabled=false;
           }
        }
        }
        
        /// <summary>
        /// Mutes all three tracks through the None branch of ChangeMusicTo, then calls
        /// DoDuckingForDialogues.
        /// </summary>
        public void MusicForEnd() {
        ChangeMusicTo("None",true);
        
        ObjectInteractive.theCalls.DoDuckingForDialogues();
        
        }
        
        /// <summary>
        /// Parameterless wrappers, so a queued invoke by name can switch music. AfterLocket2 uses
        /// TenseMusics this way.
        /// </summary>
        public void TenseMusics(){
        ChangeMusicTo("Tense");
        }
        
        public void TriumphMusics(){
        ChangeMusicTo("Triumph");
        }
		
}
