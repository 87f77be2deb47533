using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.Analytics;
using Mono.Xml;
using System.Security;
using System.Xml.XPath;
using System.Xml.Schema;
using UnityEngine.UI;

//This is a series of if-else statements that handles all the possible platforms/input methods to provide a tutorial

public class TutorialPopup : MonoBehaviour 
{
	//Strict ordering in which these should be prioritized (i.e. For the touch platforms, LeftClickImage will always be used if present. For gamepad, LeftClickImage hint text will be used if present
    //If you suddenly decide in the game design world you want the mobile hint to be talking instead of heart-feeding, just set ShowLeftClickImage false and ShowTalkClickImage true on that popup and vice versa
    private float buttonTimer = 1;
    private GameObject fts;
    //Whether to display an Icon where the player would click to start the game - if false it will display the 'Hint' text instead (that would need to be set manually from an inspector)
	public bool ShowLeftClickImage = false;
	public bool ShowRightClickImage = false;
	public bool ShowTalkClickImage = false;
	//These are all the graphical Icons/pictures that could be displayed to give the player a hint for how to progress - Each platform has a different set of Icons
	public GameObject LeftClickImage;
	public GameObject RightClickImage;
	public GameObject TalkClickImage;
	public GameObject MouseLeftClickImage;
	public GameObject MouseRightClickImage;
	public GameObject MouseTalkClickImage;
	public GameObject GamePadLeftClickImage;
	public GameObject GamePadRightClickImage;
	public GameObject GamePadTalkClickImage;
	//The text that gives the player a hint for how to progress - Each platform has a different set of text
	public GameObject HintTextStandalone;
	public GameObject HintTextIOS;
	public GameObject HintTextGamePad;
	//This self-explanatory, but is there to be used in the inspector, because if set false, the player would have click on the popup to have it disappear
	public bool AutomaticallyDisappear = false;
	private float goalAlpha;
	private float timeForShowUp = .5f;
	private GameObject HintText;
	private float currentTime;
	private float currentAlpha;
	private bool appear;
	private bool disappear;
	public float TimeToDisappear = 1f; //Used if AutomaticallyDisappear is true
	private float startAlpha = 1.0f; //All popups must start at full alpha (visible) so this is not a settable variable
	UnityEngine.UI.Image i;
	UnityEngine.Color32 c;
    private float openTime;//the time in game at which a popup is displayed
    private bool closing;
    private bool usedGamePad;

	// Sets up the object
	//Also does a bunch of if/else checks for which rendition of a Hint to display (i.e. Images like buttons or in-game glowing objects or text for the text-hints OR some combination of the three
	public void Awake() {
        // Read once here, so the platform branch chosen for showing images is the same one
        // ClosePopup later hides, even if the player switches input mid-popup.
        usedGamePad = NCConsoleInputModule.RecentlyUsedPad();
        openTime = Time.time;//display time
        // Only one of the two continue buttons is hidden and remembered in fts; if "FreeToScene"
        // is found but inactive, the lookup falls through to "ContinueTut".
        fts = GameObject.Find("FreeToScene");
        if(fts && fts.activeSelf)
        {
            fts.SetActive(false);
        }
        else
        {
            fts = GameObject.Find("ContinueTut");
            if(fts && fts.activeSelf)
            {
                fts.SetActive(false);
            }
        }
        // Hint text priority is touch, then recent gamepad, then mouse; touch falls back to the
        // standalone text when no touch text is assigned.
        if (PersistentScript.TouchPlatform) {
			if(HintTextIOS){
				HintText = HintTextIOS;
				HintText.SetActive(true);
			}
			else if(HintTextStandalone){
				HintText = HintTextStandalone;
				HintText.SetActive(true);
			}
		}
		else if (usedGamePad) {
			if(HintTextGamePad){
				HintText = HintTextGamePad;
				HintText.SetActive(true);
			}
			//For legacy purposes, if new gamepad text isn't available, default to using lightbulb text
			else if(HintTextStandalone){
				HintText = HintTextStandalone;
				HintText.SetActive(true);
			}
		}
		else{
			if(HintTextStandalone){
				HintText = HintTextStandalone;
				HintText.SetActive(true);
			}
		}
		if(!HintText){
			// Last resort when no inspector text fits the platform; may still be null, which
			// ClosePopup tolerates.
			HintText = GameObject.Find("HintText");
		}
				
		//Set up the 'Bg Color' over which the popup is placed so that the background is darkened and the Player is directed towards the hints/popups (Instead of distracted by other items in the game)
		GameObject BgWorkspace = GameObject.Find ("BgTrans");
		if (!BgWorkspace) {
			BgWorkspace = GameObject.Find ("Bg");
		}
		if (BgWorkspace) {
			//Just setting up all the variables, here
			i = BgWorkspace.GetComponent<UnityEngine.UI.Image> (); 
			if (i) {
                c = i.color;
                // The background's authored alpha becomes the fade target, while the fade itself
                // starts from startAlpha.
                goalAlpha = c.a;
                currentAlpha = startAlpha;
				// Color32 alpha is a byte, so startAlpha 1.0 casts to 1 out of 255, which is
				// nearly transparent rather than fully visible.
				c.a = (Byte)currentAlpha;
				c.r = 0;
				c.g = 0;
				c.b = 0;
				i.color = c;
				currentTime = 0f;
				appear = true;
			}
		}
		//End Setting up Background Color for the popup
		
		if (PersistentScript.TouchPlatform) {
			// Only the first enabled flag with an assigned image is shown; setting several Show
			// flags still displays one image.
			if (ShowLeftClickImage && LeftClickImage) {
				//Set up LeftClickImage for being displayed
				LeftClickImage.SetActive (true);
			} 
			else if (ShowRightClickImage && RightClickImage) {
				//Set up RightClickImage for being displayed
				RightClickImage.SetActive (true);
			} 
			else if (ShowTalkClickImage && TalkClickImage) {
				//Set up TalkClickImage for being displayed
				TalkClickImage.SetActive (true);
			}
		} 
		else if (usedGamePad) {
			if (ShowLeftClickImage && GamePadLeftClickImage) {
				//Set up LeftClickImage for being displayed
				GamePadLeftClickImage.SetActive (true);
			} 
			else if (ShowRightClickImage && GamePadRightClickImage) {
				//Set up RightClickImage for being displayed
				GamePadRightClickImage.SetActive (true);
			} 
			else if (ShowTalkClickImage && GamePadTalkClickImage) {
				//Set up TalkClickImage for being displayed
				GamePadTalkClickImage.SetActive (true);
			}
		}
		else {
			if (ShowLeftClickImage && MouseLeftClickImage) {
				//Set up LeftClickImage for being displayed
				MouseLeftClickImage.SetActive (true);
			} 
			else if (ShowRightClickImage && MouseRightClickImage) {
				//Set up RightClickImage for being displayed
				MouseRightClickImage.SetActive (true);
			} 
			else if (ShowTalkClickImage && MouseTalkClickImage) {
				//Set up TalkClickImage for being displayed
				MouseTalkClickImage.SetActive (true);
			}
		}
	}
	
	//For 'animating' the fade-in/fade-out and AutomaticallyDisappear options
	//Also sets all of the graphics (Be it Icons, Text or Background-Color) to disappear when the popup does (by calling ClosePopup())
	public void Update() {
		// Unscaled time keeps the popup's timers running even when the game's time scale is
		// paused.
		float delta = Time.unscaledDeltaTime;
        buttonTimer -= delta;
		// The continue button comes back about one second after opening, so an early click cannot
		// skip the popup straight away.
		if(!disappear && fts && buttonTimer < 0f)
        {
            if(!fts.activeSelf)
            {
                fts.SetActive(true);
                if (NCConsoleInputModule.JoysticksFound())
                {
                    // With a gamepad connected the button must be selected, or it could not be
                    // pressed without a pointer.
                    EventSystem.current.SetSelectedGameObject(fts);
                }
            }
        }
        // currentTime is reset to zero by ClosePopup, so the same counter times both the fade-in
        // and the fade-out.
        this.currentTime += Time.unscaledDeltaTime;
		if (appear) {

			if (this.timeForShowUp > 0f && i && this.currentTime <= timeForShowUp) {
				this.currentAlpha = Mathf.Lerp (this.startAlpha, this.goalAlpha, this.currentTime / this.timeForShowUp);
				// The float is truncated when cast to a byte; for example a lerp result of 0.9
				// becomes 0.
				c.a = (Byte)this.currentAlpha;
				i.color = c;
			} else if(this.currentTime>=this.timeForShowUp) {
				appear = false;
			}

		}
		
		if (disappear) {
			
			if(this.timeForShowUp>0f && i && this.currentTime<=this.timeForShowUp)
			{
				// Subtracting from goalAlpha inverts the fade-in curve, which at the start of the
				// fade-out gives goalAlpha minus startAlpha.
				this.currentAlpha=goalAlpha-Mathf.Lerp(this.startAlpha,this.goalAlpha,this.currentTime/this.timeForShowUp);
				c.a = (Byte)this.currentAlpha;
				i.color = c;
			}
			
			else if(this.currentTime>=this.timeForShowUp){
				// Reached only after the fade-out time has passed; there is no guard, so it runs
				// again on every frame after that.
				FinalClosePopup();
				
			}
		}
		//If closing automatically, wait a number of seconds equal to TimeToDisappear then close the popup automatically
        if(AutomaticallyDisappear && !closing && (Time.time - openTime) > TimeToDisappear)
        {
			// Setting closing first stops ClosePopup being restarted each frame, which would keep
			// resetting currentTime.
			closing=true;
			ClosePopup();
        }
	}

    /// <summary>
    /// Begins the fade-out and hides the continue button, the hint text and the image set for the
    /// current platform, so fts will not reappear because Update checks disappear.
    /// </summary>
    public void ClosePopup()
    {
        appear = false;
        disappear = true;
        currentTime = 0f;
        if (fts)
        {
            fts.SetActive(false);
        }
        if (HintText)
        {
            HintText.SetActive(false);
        }

        if (PersistentScript.TouchPlatform)
        {
            if (LeftClickImage)
            {
                LeftClickImage.SetActive(false);
            }
            if (RightClickImage)
            {
                RightClickImage.SetActive(false);
            }
            if (TalkClickImage)
            {
                TalkClickImage.SetActive(false);
            }
        }
        else if (usedGamePad)
        {
            if (GamePadLeftClickImage)
            {
                GamePadLeftClickImage.SetActive(false);
            }
            if (GamePadRightClickImage)
            {
                GamePadRightClickImage.SetActive(false);
            }
            if (GamePadTalkClickImage)
            {
                GamePadTalkClickImage.SetActive(false);
            }
        }
        else
        {
            if (MouseLeftClickImage)
            {
                MouseLeftClickImage.SetActive(false);
            }
            if (MouseRightClickImage)
            {
                MouseRightClickImage.SetActive(false);
            }
            if (MouseTalkClickImage)
            {
                MouseTalkClickImage.SetActive(false);
            }
        }
        
    }

    //Handles working with the GUI, to cause 'Closing' the popup to actually completely disappear
    public void FinalClosePopup()
    {
		
		GameObject Crufty = GameObject.Find("NCootalotGUI");
		
		if(!Crufty)
		{
			// The GUI can appear under its prefab clone name, so both names are tried.
			Crufty =  GameObject.Find("NCootalotGUI(Clone)");
		}
		
		if (Crufty) {
			NCGUI ChooseToKeep = Crufty.GetComponent<NCGUI>();
			if(ChooseToKeep)
			{
				ChooseToKeep.TrashOverlay();
			}
		}
		
		if(this.gameObject.name.Contains("ombine"))
		{
			GameObject bg = GameObject.Find ("Background");
			if (bg) {
				BackgroundMailroom mr = bg.GetComponent<BackgroundMailroom> ();
				if (mr) {
					mr.ActivateTag();
				}
			}
		}
		
    }

    //Had to create a whole new prefab for this because Resizing the one we originally used screwed up a lot of different things
    //This just changes the different sizings for a popup used in an inspector hint pop-up example
    public void ResizeExample()
	{
		// Scale 0.33 and this fixed local offset place the small example popup; BgSmall takes over
		// from the full-screen dim background.
		this.transform.localScale = Vector3.one * 0.33f;
		this.transform.localPosition = new Vector3 (650f, 380f, 0f);
		GameObject Crufty = GameObject.Find("BgTrans");
		GameObject BigBg = GameObject.Find("BgSmall");
		if (Crufty && BigBg) {
			Crufty.GetComponent<UnityEngine.UI.Image>().enabled = false;
			BigBg.GetComponent<UnityEngine.UI.Image>().enabled = true;
		}
	}
}
