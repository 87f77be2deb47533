/*
 * Plays the credits scene and ends it. After a delay that depends on the audio language, it starts
 * the credits scroll and shows a close button. Clicking that button reveals a back button for two
 * seconds. Update runs both the start countdown and the back button's countdown. Setting
 * alreadyGoing in GotoVolcano stops the start countdown and blocks further clicks. GotoVolcano
 * hands the after-credits sequence to VolcanoCraterBG when the loaded level is 33, and to the
 * CreditsLoader object otherwise.
 */
using UnityEngine;

using UnityEngine.SceneManagement;


public class CreditsController : MonoBehaviour {

	FunctionCalls theCalls;

	GameObject closer;
	GameObject skipper;
	
	bool alreadyGoing;
	bool startWithTimer;

	bool enableCloser;
	bool enableSkipper;

	float timer;
	float sizeTimer;
	float step;
	float currentSize;
	float skipperTimer;

	AnimationPicker thePick;

	private void Awake()
	{
		GameObject iP = GameObject.Find("ImageParts");
		
		if(iP)
			thePick = iP.GetComponent<AnimationPicker>();
	}

	void Start () {
		
		startWithTimer = true;

		enableSkipper = false;
		enableCloser = false;






////////TIMING
		string myLanguage = PersistentScript.GetStaticAudioLanguage();

		// Any audio language string containing "de" in any case, such as "DE" or "de-AT", gets the
		// 26-second wait; every other language waits 17 seconds.
		if(myLanguage.IndexOf("de", System.StringComparison.OrdinalIgnoreCase) >= 0)
		{
			if(thePick)
				thePick.ChangeAnimationState(AnimationPicker.AnimState.Interact);
			timer = 26.0f;
		}
		
		else
		{
			if(thePick)
				thePick.ChangeAnimationState(AnimationPicker.AnimState.SecondModifiedInteract);
			timer = 17.0f;
		}














		// Both flags are set false just above, so the close and back buttons always start hidden.
		if(!enableCloser)
		{
			DisableCloser();
		}
		if(!enableSkipper)
		{
			DisableSkipper();
		}

		NCGUI.StartTransition(NCGUI.TransitionTypes.fade, 1.0f, false);

		


		GameObject thePersist = GameObject.FindGameObjectWithTag("PersistentTag");
		if(thePersist != null)
		{
			Gui theGui = thePersist.GetComponent<Gui>();
			
			if(theGui)
			{
				theGui.MakeCursorInvisible();
			}
		}

		
		// A value of -1 marks the back-button countdown as idle, because Update only counts while
		// the value is above -0.99.
		skipperTimer = -1.0f;


	}

	void DisableCloser()
	{
		if(!closer)
			closer = GameObject.Find("Closer");
		if(closer)
			closer.SetActive(false);
	}

	void EnableCloser()
	{
		if(!closer)
			closer = GameObject.Find("Closer");
		if(closer)
			closer.SetActive(true);
	}

	void EnableSkipper()
	{
		if(!skipper)
			skipper = GameObject.Find("backButton");
		if(skipper)
			skipper.SetActive(true);

		// Starts a two-second countdown that Update runs down until it falls below -0.01;
		// DisableSkipper then hides the button and resets the value to -1.
		skipperTimer = 2.0f;

	}

	void DisableSkipper()
	{
		if(!skipper)
			skipper = GameObject.Find("backButton");
		if(skipper)
			skipper.SetActive(false);

		skipperTimer = -1.0f;
	}

	/// <summary>
	/// Runs every frame once the start timer reaches zero until the player leaves, so the cursor
	/// change and the close button enable repeat each frame.
	/// </summary>
	void StartScroll()
	{
		GameObject thePersist = GameObject.FindGameObjectWithTag("PersistentTag");
		if(thePersist != null)
		{
			Gui theGui = thePersist.GetComponent<Gui>();
			
			if(theGui)
			{
				theGui.ChangeToRegularCursor();
			}
		}

		GameObject theCreds = GameObject.Find("Credits");

		if(theCreds)
		{
			NCGUIConstantScroll ncCon = theCreds.GetComponent<NCGUIConstantScroll>();
			if(ncCon)
			{
				ncCon.doScroll = true;
				EnableCloser();
			}
		}
	}
	
	void Update () {

		float waitDelta = Time.deltaTime;

		if(startWithTimer && !alreadyGoing)
		{
			if(timer > 0.0f)
				timer -= waitDelta;
			else
				StartScroll();
		}

		// The slack thresholds keep float values safe: exactly -1 means idle, and any value that
		// has counted more than 0.01 past zero triggers the hide.
		if(skipperTimer > -0.99f)
		{
			if(skipperTimer < -0.01f)
			{
				DisableSkipper();
			}
			else
				skipperTimer -= waitDelta;
		}

	}

	
	public void ClickedCloser()
	{
		// Ignored once the exit sequence has begun.
		if(!alreadyGoing)
		{
			EnableSkipper();
		}
	}

	public void GotoVolcano()
	{
		// In both branches alreadyGoing is set before anything else, so repeated calls do nothing.
		// In the CreditsLoader branch, it is only set when the CreditsLoader object is found.
		if(PersistentScript.GetLoadedLevel() == 33)
		{
			if(!alreadyGoing)
			{
				alreadyGoing = true;
				DisableSkipper();
				DisableCloser();
				GameObject bgVolc = GameObject.Find("Background");
				if(bgVolc)
				{
					VolcanoCraterBG vCBG = bgVolc.GetComponent<VolcanoCraterBG>();
					if(vCBG)
					{
						vCBG.AfterCredits1();
					}
				}
			}
		}
		else
		{
			GameObject credLoad = GameObject.Find("CreditsLoader");
			
			if(credLoad != null && !alreadyGoing)
			{
				alreadyGoing = true;

				DisableSkipper();
				DisableCloser();
				
				
				CreditsLoader cL = credLoad.GetComponent<CreditsLoader>();
				if(cL)
				{
					cL.AfterCredits1();
				}
			}
		}

	}

}
