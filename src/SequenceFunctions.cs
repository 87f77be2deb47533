/*
 * Drives the main menu: it lays out and enables buttons at Start from saved preferences and the
 * platform, plays hover and click sounds, and turns menu choices into game starts or overlays. A
 * choice works in two steps: a Prime method records a TransitionTarget (and may stop the music),
 * TriggerPrimedTransition sets a flag, and the next Update carries out the recorded target once
 * and clears the flag. The static checkControllers flag links Start, CheckController and the
 * overlay cases of Update so that a gamepad selection comes back after an overlay closes. The
 * crashedApp preference is set to 1 at Start and back to 0 only on the quit paths.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Events;

public class SequenceFunctions : MonoBehaviour
{
    public AudioClip highlight;
    public AudioClip click;
    public GameObject NgWarning;
    [System.Serializable]
	public enum TransitionTarget {NewGame, ContinueGame, LoadGame, Settings, Extras, Quit, None};
	
	private bool TouchPlatform;
	/// <summary>
	/// Cached AudioSource, looked up on the first sound call; if the object has none, both sound
	/// methods play nothing.
	/// </summary>
	private AudioSource tS;
	/// <summary>
	/// Stays "EN" only until Start fills it; only "DE" changes the animator's language value.
	/// </summary>
	private string sysLang = "EN";
	
	static bool joysticksFound = false;
	static bool checkControllers = false;
	
	/// <summary>
	/// Set to true when the settings overlay is opened; this class never sets it back to false.
	/// </summary>
	public static bool ReloadLanguages = false;
	
	public void PlayHoverSound()
	{
		if(!tS)
		{
			tS = gameObject.GetComponent<AudioSource>();
		}
		
		if(tS)
		{
			tS.PlayOneShot(highlight);
		}
	}
	
	public void PlayClickSound()
	{
		if(!tS)
		{
			tS = gameObject.GetComponent<AudioSource>();
		}
		
		if(tS)
		{
			tS.PlayOneShot(click);
		}
	}
	
	public void DisableCursor()
	{
		Cursor.visible = false;
	}
	
	/// <summary>
	/// Acts only on a touch platform when a game can be continued: it shows the warning object if
	/// assigned, freezes time by setting timeScale to 0, stops this object's Animator and hides the
	/// title object, so the menu halts behind the warning.
	/// </summary>
	public void ShowNewGameWarning()
	{
		if(TouchPlatform && PlayerPrefs.GetInt("ContinueGamePossible", 0) != 0)
		{
			if(NgWarning)
			{
				NgWarning.SetActive(true);
			}
			Cursor.visible = true;
			Time.timeScale = 0;
			this.gameObject.GetComponent<Animator>().enabled = false;
			GameObject title = GameObject.Find("title_en");
			
			if(title)
			{
				title.SetActive(false);
			}
		}
	}
	
	void Start()
	{
		// The static language is only a fallback; a PersistentScript on the PersistentSettings
		// object, when found, overrides it.
		sysLang = PersistentScript.GetStaticSystemLanguage();
		
		GameObject pS = GameObject.Find("PersistentSettings");
		
		if(pS)
		{
			PersistentScript pSc = pS.GetComponent<PersistentScript>();
			
			if(pSc != null)
			{
				sysLang = pSc.GetTheSystemLanguage();
			}
		}
		
		TouchPlatform = PersistentScript.TouchPlatform;
		
		Animator seqAnim = GetComponent<Animator>();
		
		if(seqAnim)
		{
			// The Lang parameter is 1 for DE and 0 for every other language code.
			switch(sysLang)
			{
				case "DE":
					seqAnim.SetInteger("Lang",1);
					break;
				default:
					seqAnim.SetInteger("Lang",0);
					break;
			}
		}
		
		// An empty name under the NNAM0 key is taken to mean no save exists, so both the Load
		// button and its S-prefixed twin are disabled.
		string lastname = PlayerPrefs.GetString("NNAM0");
		bool noSaveGame = lastname.Equals(string.Empty);
		
		if(noSaveGame)
		{
			DisableButton("Load");
			DisableButton("SLoad");
		}
		
		// A missing key reads as 0, so Continue stays disabled until a new game has set the key to
		// 1.
		if(PlayerPrefs.GetInt("ContinueGamePossible") == 0)
		{
			DisableButton("Continue");
			DisableButton("SContinue");
		}
		
		// Touch builds hide Quit and give the shadow and button lists the same spacing so they
		// stay aligned, 23 instead of 20 on very small screens.
		if(PersistentScript.TouchPlatform)
		{
			DisableButton("Quit");
			DisableButton("SQuit");
			
			GameObject shadowscont = GameObject.Find("MenuShadowList");
			GameObject buttonlist = GameObject.Find("MenuButtonList");
			
			if(shadowscont && buttonlist)
			{
				VerticalLayoutGroup sVLG = shadowscont.GetComponent<VerticalLayoutGroup>();
				VerticalLayoutGroup bVLG = buttonlist.GetComponent<VerticalLayoutGroup>();
				
				if(sVLG && bVLG)
				{
					float desiredSpacing = 20;
						
					if(PersistentScript.VerySmallScreen)
					{
						desiredSpacing = 23;
					}
					sVLG.spacing = desiredSpacing;
					bVLG.spacing = desiredSpacing;
				}
			}
			ClearPointerMess();
		}
		else //pc based
		{
			// With the picker override only stale hover states are cleared; otherwise
			// checkControllers is armed so the CheckController call selects a default button at
			// once if a joystick is present.
			if(PersistentScript.EnablePickerOverride)
			{
				ClearPointerMess();
			}
			else
			{
				checkControllers = true;
				
				CheckController();
			}
		}
		
		// Stays 1 for the session; only QuitApp and the Quit transition set it back to 0, so a 1
		// at the next launch means the app ended some other way.
		PlayerPrefs.SetInt("crashedApp", 1);
			
		// Quality levels below 4 and every touch device drop the glass and spotlight objects.
		if(QualitySettings.GetQualityLevel() < 4 || TouchPlatform)
		{
			DeactivateGlass();
		}
	}
	
	void DeactivateGlass()
	{
		GameObject glass = GameObject.Find("intro_glass");
		if(glass)
		{
			glass.SetActive(false);
		}
		
		GameObject extraGlow = GameObject.Find("IntroSpotlight");
		if(extraGlow)
		{
			extraGlow.SetActive(false);
		}
	}
	
	/// <summary>
	/// Raycasts the UI at the current mouse position and sends OnPointerExit to each hit Button, or
	/// to the Button on a hit object's parent, so buttons left highlighted under the pointer lose
	/// their hover state.
	/// </summary>
	void ClearPointerMess()
	{
		PointerEventData pointer = new PointerEventData(EventSystem.current);
		pointer.position = Input.mousePosition;
		
		List <RaycastResult> results = new List<RaycastResult>();
		EventSystem.current.RaycastAll(pointer, results);
		
		if(results.Count > 0)
		{
			foreach(RaycastResult result in results)
			{
				GameObject res = result.gameObject;
				
				if(res.GetComponent<Button>())
				{
					res.GetComponent<Button>().OnPointerExit(pointer);
				}
				else
				{
					res = res.transform.parent.gameObject;
					if(res.GetComponent<Button>())
					{
						res.GetComponent<Button>().OnPointerExit(pointer);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Works as a two-call handshake through checkControllers: a call while an overlay is open only
	/// arms the flag, and a later call with no overlay and a joystick connected selects the default
	/// button and disarms it. Touch platforms skip all of this.
	/// </summary>
	public void CheckController()
	{
		if(!TouchPlatform)
		{
			if(checkControllers == false && NCGUI.isAnyOverlayActive())
			{
				checkControllers = true;
				return;
			}
			
			if(checkControllers == true && NCGUI.isAnyOverlayActive() == false && //if we backed out
			   NCConsoleInputModule.JoysticksFound()) 
			{
				ClearPointerMess();
				
				GameObject b = null;
				
				// New Game is selected when nothing can be continued, Continue otherwise.
				if(PlayerPrefs.GetInt("ContinueGamePossible") == 0)
				{
					b = GameObject.Find("StartGame");
				}
				else
				{
					b = GameObject.Find("Continue");
				}

				if(b != null)
				{
					EventSystem.current.SetSelectedGameObject(b);
				}	
				checkControllers = false;
			}
		}
	}
	
	/// <summary>
	/// Each Prime method only records the target; nothing happens until TriggerPrimedTransition and
	/// the next Update. New game, continue and quit also stop the menu music here, the overlay
	/// targets do not.
	/// </summary>
	public void PrimeNewGame()
	{

		StopMusic();
		nextTransitionTarget = TransitionTarget.NewGame;

		if(PersistentScript.NewsPlatform)
		{
			GameObject stark = GameObject.Find("NewsStar");
			
			if(stark)
			{
				stark.SetActive(false);
			}
		}
	}
	
	public void PrimeContinueGame()
	{
		StopMusic();
		nextTransitionTarget = TransitionTarget.ContinueGame;

		if(PersistentScript.NewsPlatform)
		{
			GameObject stark = GameObject.Find("NewsStar");
			
			if(stark)
			{
				stark.SetActive(false);
			}
		}
	}
	
	public void PrimeLoadGame()
	{
		nextTransitionTarget = TransitionTarget.LoadGame;
		
		if(PersistentScript.NewsPlatform)
		{
			GameObject stark = GameObject.Find("NewsStar");
			
			if(stark)
			{
				stark.SetActive(false);
			}
		}
	}
	
	public void PrimeSettings()
	{
		nextTransitionTarget = TransitionTarget.Settings;
		
		if(PersistentScript.NewsPlatform)
		{
			GameObject stark = GameObject.Find("NewsStar");
			
			if(stark)
			{
				stark.SetActive(false);
			}
		}
	}
	
	public void PrimeExtras()
	{
		nextTransitionTarget = TransitionTarget.Extras;
		
		if(PersistentScript.NewsPlatform)
		{
			GameObject stark = GameObject.Find("NewsStar");
			
			if(stark)
			{
				stark.SetActive(false);
			}
		}
	}
	
	public void PrimeQuit()
	{
		if(PersistentScript.NewsPlatform)
		{
			GameObject stark = GameObject.Find("NewsStar");
			
			if(stark)
			{
				stark.SetActive(false);
			}
		}
		
		StopMusic();
		nextTransitionTarget = TransitionTarget.Quit;
	}
	
	/// <summary>
	/// Priming None makes the next trigger do nothing but clear the flag.
	/// </summary>
	public void PrimeNothing()
	{
		nextTransitionTarget = TransitionTarget.None;
	}
	
	public void TriggerPrimedTransition()
	{
		bFirePrimedTransition = true;
	}
	
	public static void QuitApp()
	{
		PlayerPrefs.SetInt("crashedApp",0);
		NCGUI.ApplicationQuit();
	}
	
	/// <summary>
	/// Disables the named object's Button and EventTrigger and makes its Text fully transparent
	/// while keeping its colour; a name not found in the scene is ignored.
	/// </summary>
	void DisableButton(string name)
	{
		GameObject butt = GameObject.Find(name);
		
		if(butt)
		{
			Button b = butt.GetComponent<Button>();
			
			if(b)
			{
				b.enabled = false;
			}
			
			Text gt = butt.GetComponent<Text>();
			
			if(gt)
			{
				Color c = gt.color;
				Color d = new Color(c.r,c.g,c.b,0);
				gt.color = d;
			}
			
			EventTrigger et = butt.GetComponent<EventTrigger>();
			
			if(et)
			{
				et.enabled = false;
			}
		}
	}
		
	void StopMusic()
	{
		GameObject scorify = GameObject.Find("Background");
		if(scorify)
		{
			LoadingSceneScript ssc = scorify.GetComponent<LoadingSceneScript>();
			
			if(ssc)
			{
				ssc.StopMusic();
			}
		}
	}
		
	
	bool bFirePrimedTransition = false;
	/// <summary>
	/// Starts as NewGame, the enum's first value, so a trigger with no earlier Prime call starts a
	/// new game.
	/// </summary>
	TransitionTarget nextTransitionTarget;
	
	public void Update()
	{
		
		if(bFirePrimedTransition)
		{
			if(PersistentScript.NewsPlatform)
			{
				GameObject stark = GameObject.Find("NewsStar");
				
				if(stark)
				{
					stark.SetActive(false);
				}
			}
			switch(nextTransitionTarget)
			{
				case TransitionTarget.NewGame:
					{
						// Target and flag are reset before acting so the transition cannot fire
						// again on the next frame.
						bFirePrimedTransition = false; nextTransitionTarget = TransitionTarget.None;
						PlayerPrefs.SetInt("justFinishedGame",0);
						// Marks a game as continuable; any running intro sequence is restored and
						// removed before the new game starts.
						PlayerPrefs.SetInt("ContinueGamePossible",1);
						
						SequenceManager.TidyUpRightNow();
						NCPlayerPrefs.TriggerNewGame();
					}
					break;
				case TransitionTarget.ContinueGame:
					{
						bFirePrimedTransition = false; nextTransitionTarget = TransitionTarget.None;
						
						NCPlayerPrefs.ContinueGame();
					}
					break;
				case TransitionTarget.LoadGame:
					{
						
						bFirePrimedTransition = false; nextTransitionTarget = TransitionTarget.None;
						
						// Re-arms checkControllers so that after this overlay closes,
						// CheckController selects a menu button again.
						checkControllers = true;
						PlayerPrefs.SetInt("justFinishedGame",0);
						
						NCGUIOverlay.NextOverlayHasBackgroundColor(Color.black);
						// The overlay stack is told to return to the sequence shown now, or to an
						// empty target when none is active.
						NCGUIOverlay.OverlayStackGoesBackToSequence(SequenceManager.CurrentTarget);
						NCGUI.LoadAndShowOverlayFromResources("FilePanelOverlay",null);
					}
					break;
				case TransitionTarget.Settings:
					{
						bFirePrimedTransition = false; nextTransitionTarget = TransitionTarget.None;
						
						checkControllers = true;
						ReloadLanguages = true;
						
						NCGUIOverlay.NextOverlayHasBackgroundColor(Color.black);
						NCGUIOverlay.OverlayStackGoesBackToSequence(SequenceManager.CurrentTarget);
						NCGUI.LoadAndShowOverlayFromResources("SettingsMenuOverlay",null);
					}
					break;
				case TransitionTarget.Extras:
					{
						bFirePrimedTransition = false; nextTransitionTarget = TransitionTarget.None;
						
						checkControllers = true;
						
						NCGUIOverlay.NextOverlayHasBackgroundColor(Color.black);
						NCGUIOverlay.OverlayStackGoesBackToSequence(SequenceManager.CurrentTarget);
						NCGUI.LoadAndShowOverlayFromResources("ExtrasMenuOverlay",null);
					}
					break;
				case TransitionTarget.Quit:
					{
						// Same as QuitApp; the target is left at Quit.
						bFirePrimedTransition = false;
						PlayerPrefs.SetInt("crashedApp",0);
						NCGUI.ApplicationQuit();
					}
					break;
			}
			// Also clears the flag for None, which matches no case.
			bFirePrimedTransition = false;
		}
	}
}
