using UnityEngine;
using UnityEngine.UI; // Needed for Toggle
using UnityEngine.EventSystems; // Needed for EventSystems

public class SettingsScript : MonoBehaviour {

    public GameObject VOToggle;
    public GameObject LanguageWarning;
    private static bool starting = true;

    #region Change Language / Voice Over

	public void ToggleLanguageToGerman()
	{ // Das andere Sprachkonzept laesst sich nur mit Hardcodierung loesen => Bis alles in I2 Localization enterpretiert ist, wird hartcodiert

		// set the Language to German
		string lang = string.Empty;
		GameObject pers = GameObject.Find ("PersistentSettings");
		if (pers) {
			PersistentScript persScript = pers.GetComponent<PersistentScript> ();
			if (persScript != null) {
				lang = persScript.GetTheSystemLanguage ();
				// An empty system language is treated as not ready: then nothing is changed,
				// including the audio language and the labels.
				if( lang != string.Empty)
				{
					// German also switches the voice language to German. The ToggleAudioToGerman
					// call below then finds DE already set and only resets the effects player.
					if( lang != "DE" )
					{
						persScript.SetTheSystemLanguage("DE");
						persScript.SetTheAudioLanguage ("DE");
					} // if german was not the language before
					// The voice-over toggle is hidden for EN and DE and shown for the other
					// languages.
					EnableOrDisableVOToggle ("DE");
					ToggleAudioToGerman();
				    // Labels are renamed after the stored language has changed, so they read the
				    // new value.
				    NCGUI.RenameLabels();
				    SetLanguageChangedInBGEvents();

				} // if valid lang was returnd
			} // script is ready
		}// could find the object


	} // ToggleToGerman

    public void ToggleDisplayToGood()
    {
        GameObject persistent = GameObject.Find("PersistentSettings");
        if (persistent)
        {
            // get a handle on some PersistentScript functions
            PersistentScript persistentScript = persistent.GetComponent<PersistentScript>();

            if (persistentScript != null)
            {
                int currentQS = QualitySettings.GetQualityLevel();
                // Quality levels come in pairs: desktop uses 3/4/5 and mobile uses 0/1/2 for
                // Good/Better/Best. Either level of the Good pair counts as already set, so
                // nothing is changed.
                if (currentQS != 3 && currentQS != 0) // no need to change if settings are the same
                {
                    if (persistentScript != null)
                    {
                        // On mobile the Good level is 0. The later check for level 2 is then
                        // false, so the else branch turns vignette and bloom off and caps the
                        // frame rate at 30.
                        int defaultQS = 3;
                        if (PersistentScript.MobilePlatform)
                            defaultQS = 0;
                        // The engine quality is set first and then stored through
                        // PersistentScript, so both agree before the background reapplies its
                        // effects.
                        QualitySettings.SetQualityLevel(defaultQS, true);
                        persistentScript.SetQualityLevel(defaultQS);
                        PersistentScript.UseVignette = false;
                        PersistentScript.UseBloom = false;
                        // any additional switching off needed ?
                        if (PersistentScript.MobilePlatform)
                        {
                            // This branch applies only on mobile. There, only level 2 (mobile
                            // Best) enables vignette and bloom at 60 fps. Levels 0 and 1 fall to
                            // 30 fps with both effects off, which overrides the values set just
                            // above.
                            if (defaultQS == 2)
                            {
                                PersistentScript.UseVignette = true;
                                PersistentScript.UseBloom = true;
                                Application.targetFrameRate = 60;
                            }
                            else
                            {
                                PersistentScript.UseVignette = false;
                                PersistentScript.UseBloom = false;
                                Application.targetFrameRate = 30;
                            }
                        }

                        // The effects are re-applied on the current background so the new quality
                        // shows at once rather than after the next scene load.
                        FunctionCalls funcs = persistent.GetComponent<FunctionCalls>();
                        if (funcs)
                        {
                            BackgroundClassInteractive bg = funcs.FindBackgroundClassInteractive();
                            if (bg)
                            {
                                bg.SetEffects();
                            } // we have a bg object
                        } // we have the funcs
                    } // we have the persistent script

                } // check if actually change	

            } // there is a persistent script
        } // could FIND persistent settings

    } // ToggleDisplayToGood

    public void ToggleDisplayToBetter()
    {
        GameObject persistent = GameObject.Find("PersistentSettings");
        if (persistent)
        {
            // get a handle on some PersistentScript functions
            PersistentScript persistentScript = persistent.GetComponent<PersistentScript>();

            if (persistentScript != null)
            {
                int currentQS = QualitySettings.GetQualityLevel();
                // Level 4 (desktop) or level 1 (mobile) already means Better, so no change is
                // made.
                if (currentQS != 4 && currentQS != 1) // no need to change if settings are the same
                {
                    if (persistentScript != null)
                    {
                        // On mobile this becomes 1. The mobile block below then turns vignette and
                        // bloom back off at 30 fps, so the true values set just above hold only on
                        // desktop.
                        int defaultQS = 4;
                        if (PersistentScript.MobilePlatform)
                            defaultQS = 1;
                        QualitySettings.SetQualityLevel(defaultQS, true);
                        persistentScript.SetQualityLevel(defaultQS);
                        PersistentScript.UseVignette = true;
                        PersistentScript.UseBloom = true;
                        // any additional switching off needed ?
                        if (PersistentScript.MobilePlatform)
                        {
                            if (defaultQS == 2)
                            {
                                PersistentScript.UseVignette = true;
                                PersistentScript.UseBloom = true;
                                Application.targetFrameRate = 60;
                            }
                            else
                            {
                                PersistentScript.UseVignette = false;
                                PersistentScript.UseBloom = false;
                                Application.targetFrameRate = 30;
                            }
                        }

                        FunctionCalls funcs = persistent.GetComponent<FunctionCalls>();
                        if (funcs)
                        {
                            BackgroundClassInteractive bg = funcs.FindBackgroundClassInteractive();
                            if (bg)
                            {
                                bg.SetEffects();
                            } // we have a bg object
                        } // we have the funcs
                    } // we have the persistent script

                } // check if actually change	  
            }// there is a persitent script
        }// could FIND persistent settings
    } // ToggleDisplayToBetter

    public void ToggleDisplayToBest()
    {
        GameObject persistent = GameObject.Find("PersistentSettings");
        if (persistent)
        {
            // get a handle on some PersistentScript functions
            PersistentScript persistentScript = persistent.GetComponent<PersistentScript>();

            if (persistentScript != null)
            {
                int currentQS = QualitySettings.GetQualityLevel();
                // Level 5 (desktop) or level 2 (mobile) already means Best.
                if (currentQS != 5 && currentQS != 2) // no need to change if settings are the same
                {
                    if (persistentScript != null)
                    {
                        // On mobile this becomes 2, the only level for which the block below keeps
                        // vignette and bloom on and raises the frame rate to 60.
                        int defaultQS = 5;
                        if (PersistentScript.MobilePlatform)
                            defaultQS = 2;
                        QualitySettings.SetQualityLevel(defaultQS, true);
                        persistentScript.SetQualityLevel(defaultQS);
                        PersistentScript.UseVignette = true;
                        PersistentScript.UseBloom = true;
                        // any additional switching off needed ?
                        if (PersistentScript.MobilePlatform)
                        {
                            if (defaultQS == 2)
                            {
                                PersistentScript.UseVignette = true;
                                PersistentScript.UseBloom = true;
                                Application.targetFrameRate = 60;
                            }
                            else
                            {
                                PersistentScript.UseVignette = false;
                                PersistentScript.UseBloom = false;
                                Application.targetFrameRate = 30;
                            }
                        }

                        FunctionCalls funcs = persistent.GetComponent<FunctionCalls>();
                        if (funcs)
                        {
                            BackgroundClassInteractive bg = funcs.FindBackgroundClassInteractive();
                            if (bg)
                            {
                                bg.SetEffects();
                            } // we have a bg object
                        } // we have the funcs
                    } // we have the persistent script

                } // check if actually change	  
            }// there is a persitent script
        }// could FIND persistent settings

    } // ToggleDisplayToBest

    /// <summary>
    /// The background events are flagged only for a change the player makes after Start has
    /// finished. The effects player is reset in both cases so it picks up the new language.
    /// </summary>
    private void SetLanguageChangedInBGEvents()
    {
        // The starting flag is static, so every instance of this script shares it. A second Start
        // running elsewhere also suppresses the flag until that Start returns.
        if( !starting)
            BackgroundEventsClass.JustChangedLanguage = true;
        EffectsPlayer.ResetForLanguageChange(); // also therefore resetted to use new language
    }

    public void ToggleAudioToGerman ()
	{
		// set the audio language to German

		string lang = string.Empty;
		GameObject pers = GameObject.Find ("PersistentSettings");
		if (pers) {
			PersistentScript persScript = pers.GetComponent<PersistentScript> ();
			if (persScript != null) {
				lang = persScript.GetTheAudioLanguage();
				// An empty audio language is left alone. The same rule holds for every
				// ToggleAudioTo method.
				if( (lang != string.Empty) && (lang != "DE") )
				{
					persScript.SetTheAudioLanguage("DE");
				} // if German was not the language before

			} // script is ready
		}// could find the object
        // The reset runs even if the persistent object or script is missing, or if the language
        // was unchanged.
        EffectsPlayer.ResetForLanguageChange();
	} // ToggleAudioToGerman

	public void ToggleAudioOff()
	{
		// set the audio language to ZZ - to delete the entries basicly
		GameObject pers = GameObject.Find ("PersistentSettings");
		if (pers) {
			PersistentScript persScript = pers.GetComponent<PersistentScript> ();
			if (persScript != null) {
				// ZZ is written without checking the current value, so this always overwrites
				// whatever audio language was set.
				persScript.SetTheAudioLanguage ("ZZ");

			} // script is ready
		}// could find the object
        EffectsPlayer.ResetForLanguageChange();
    } // ToggleAudioOff
	
	public void ToggleAudioToEnglish ()
	{
		// set the audio language to English
		
		string lang = string.Empty;
		GameObject pers = GameObject.Find ("PersistentSettings");
		if (pers) {
			PersistentScript persScript = pers.GetComponent<PersistentScript> ();
			if (persScript != null) {
				lang = persScript.GetTheAudioLanguage();
				if( (lang != string.Empty) && (lang != "EN") )
				{
					persScript.SetTheAudioLanguage("EN");
				} // if English was not the language before

			} // script is ready
		}// could find the object
        EffectsPlayer.ResetForLanguageChange();
    } // ToggleAudioToEnglish

	public void ToggleAudioToSpanish ()
	{
		// set the audio language to Spanish
		
		string lang = string.Empty;
		GameObject pers = GameObject.Find ("PersistentSettings");
		if (pers) {
			PersistentScript persScript = pers.GetComponent<PersistentScript> ();
			if (persScript != null) {
				lang = persScript.GetTheAudioLanguage();
				if( (lang != string.Empty) && (lang != "ES") )
				{
					persScript.SetTheAudioLanguage("ES");
				} // if Spanish was not the language before

			} // script is ready
		}// could find the object
        EffectsPlayer.ResetForLanguageChange();
    } // ToggleAudioToSpanish

	public void ToggleAudioToFrench ()
	{
		// set the audio language to French
		
		string lang = string.Empty;
		GameObject pers = GameObject.Find ("PersistentSettings");
		if (pers) {
			PersistentScript persScript = pers.GetComponent<PersistentScript> ();
			if (persScript != null) {
				lang = persScript.GetTheAudioLanguage();
				if( (lang != string.Empty) && (lang != "FR") )
				{
					persScript.SetTheAudioLanguage("FR");
				} // if French was not the language before

			} // script is ready
		}// could find the object
        EffectsPlayer.ResetForLanguageChange();
    } // ToggleAudioToFrench

	public void ToggleAudioToItalian ()
	{
		// set the audio language to Italian
		
		string lang = string.Empty;
		GameObject pers = GameObject.Find ("PersistentSettings");
		if (pers) {
			PersistentScript persScript = pers.GetComponent<PersistentScript> ();
			if (persScript != null) {
				lang = persScript.GetTheAudioLanguage();
				if( (lang != string.Empty) && (lang != "IT") )
				{
					persScript.SetTheAudioLanguage("IT");
				} // if Italian was not the language before
				
			} // script is ready
		}// could find the object
        EffectsPlayer.ResetForLanguageChange();
    } // ToggleAudioToItalian

	public void ToggleLanguageToEnglish()
	{ // Das andere Sprachkonzept laesst sich nur mit Hardcodierung loesen => Bis alles in I2 Localization enterpretiert ist, wird hartcodiert
		
		// set the Language to English
		string lang = string.Empty;
		GameObject pers = GameObject.Find ("PersistentSettings");
		if (pers) {
			PersistentScript persScript = pers.GetComponent<PersistentScript> ();
			if (persScript != null) {
				lang = persScript.GetTheSystemLanguage ();
				if( lang != string.Empty)
				{
					// Unlike German, English leaves the audio language to ToggleAudioToEnglish
					// below, which changes it only when the current value is non-empty.
					if( lang != "EN" )
					{
						persScript.SetTheSystemLanguage("EN");
					} // if English was not the language before
					EnableOrDisableVOToggle ("EN");
                    ToggleAudioToEnglish();
                    NCGUI.RenameLabels();
                    SetLanguageChangedInBGEvents ();
				} // if valid lang was returnd
			} // script is ready
		}// could find the object
        // This reset runs on every call, even when the language check above failed. On the success
        // path the effects player is therefore reset more than once.
        EffectsPlayer.ResetForLanguageChange();

	} // ToggleToEnglish

	public void ToggleLanguageToItalian()
	{ // Das andere Sprachkonzept laesst sich nur mit Hardcodierung loesen => Bis alles in I2 Localization enterpretiert ist, wird hartcodiert
		
		// set the Language to Italian
		string lang = string.Empty;
		GameObject pers = GameObject.Find ("PersistentSettings");
		if (pers) {
			PersistentScript persScript = pers.GetComponent<PersistentScript> ();
			if (persScript != null) {
				lang = persScript.GetTheSystemLanguage ();
				if( lang != string.Empty)
				{
					if( lang != "IT" )
					{
						persScript.SetTheSystemLanguage("IT");
					} // if Italian was not the language before
					EnableOrDisableVOToggle ("IT");
                    ToggleAudioToItalian();
                    NCGUI.RenameLabels();
                    SetLanguageChangedInBGEvents();
                } // if valid lang was returnd
			} // script is ready
		}// could find the object
        EffectsPlayer.ResetForLanguageChange();
	} // ToggleLanguageToItalian

	public void ToggleLanguageToSpanish()
	{ // Das andere Sprachkonzept laesst sich nur mit Hardcodierung loesen => Bis alles in I2 Localization enterpretiert ist, wird hartcodiert
		
		// set the Language to Spanish
		string lang = string.Empty;
		GameObject pers = GameObject.Find ("PersistentSettings");
		if (pers) {
			PersistentScript persScript = pers.GetComponent<PersistentScript> ();
			if (persScript != null) {
				lang = persScript.GetTheSystemLanguage ();
				if( lang != string.Empty)
				{
					if( lang != "ES" )
					{
						persScript.SetTheSystemLanguage("ES");
					} // if Spanish was not the language before
					EnableOrDisableVOToggle ("ES");
                    ToggleAudioToSpanish();
                    NCGUI.RenameLabels();
                    SetLanguageChangedInBGEvents();
                } // if valid lang was returnd
			} // script is ready
		}// could find the object
        EffectsPlayer.ResetForLanguageChange();
	} // ToggleLanguageToSpanish
	
	public void ToggleLanguageToFrench()
	{ // Das andere Sprachkonzept laesst sich nur mit Hardcodierung loesen => Bis alles in I2 Localization enterpretiert ist, wird hartcodiert
		
		// set the Language to French
		string lang = string.Empty;
		GameObject pers = GameObject.Find ("PersistentSettings");
		if (pers) {
			PersistentScript persScript = pers.GetComponent<PersistentScript> ();
			if (persScript != null) {
				lang = persScript.GetTheSystemLanguage ();
				if( lang != string.Empty)
				{
					if( lang != "FR" )
					{
						persScript.SetTheSystemLanguage("FR");
					} // if French was not the language before
					EnableOrDisableVOToggle ("FR");
                    ToggleAudioToFrench();
                    NCGUI.RenameLabels();
                    SetLanguageChangedInBGEvents();
                } // if valid lang was returnd
			} // script is ready
		}// could find the object
        EffectsPlayer.ResetForLanguageChange();
	} // ToggleLanguageToFrench

    #endregion 


    /// <summary>
    /// Click to continue is stored as a talking speed: 10 for on and 1 for off. Elsewhere any speed
    /// above 1.1 reads back as on.
    /// </summary>
    public void ClickToContinue ()
    {
        // get the toggles value
        bool value = false;
        GameObject toggleClick = GameObject.Find ("ToggleClick");
        if (toggleClick)
        {
            Toggle toggleClickScript = toggleClick.GetComponent<Toggle>();
            if (toggleClickScript)
            {
                value = toggleClickScript.isOn;
            } // scriptready
        } // object found


        GameObject pers = GameObject.Find ("PersistentSettings");
        if (pers) {
            PersistentScript persScript = pers.GetComponent<PersistentScript>();
            if (persScript != null) {
                if( value )
                {
                    persScript.talkingSpeed = 10.0f;
                    PlayerPrefs.SetFloat("talkingSpeed", 10.0f);
                    // This assumes the persistent object also carries a Gui component. The text
                    // timing uses the same factor as the talking speed.
                    pers.GetComponent<Gui>().timeScaler = 10.0f;
                }
                else
                {
                    persScript.talkingSpeed = 1.0f;
                    PlayerPrefs.SetFloat("talkingSpeed", 1.0f);
                    pers.GetComponent<Gui>().timeScaler = 1.0f;
                }

            } // script is ready
        }// could find the object	
    } // ClickToContinue

    public void ToggleAntiShake ()
    {
        // get the toggles value
        bool value = false;
        GameObject toggleShake = GameObject.Find ("ToggleShake");
        if (toggleShake)
        {
            Toggle toggleShakeScript = toggleShake.GetComponent<Toggle>();
            if (toggleShakeScript)
            {
                value = toggleShakeScript.isOn;
            } // scriptready
        } // object found

        if (value)
        {
            // The anti-shake choice is stored as 1 or 0 under AntiShake and is mirrored in the
            // static used at runtime.
            PersistentScript.AntiShake = true;
            PlayerPrefs.SetInt ("AntiShake", 1);
        } else
        {
            PersistentScript.AntiShake = false;
            PlayerPrefs.SetInt ("AntiShake", 0);
        }
    } // ToggleAntiShake


    public void EnableEnglishVoiceOver()
    {
        // The first use shows the warning instead of applying the toggle and records that it was
        // seen. From then on the toggle state is read and stored directly.
        if( PlayerPrefs.GetInt("SeenLanguageWarning", 0) > 0)
        {
			bool value = false;
			if( ! VOToggle )
				VOToggle = GameObject.Find("ToggleVO");
			if( VOToggle )
			{
				Toggle toggleVOScript = VOToggle.GetComponent<Toggle>();
				if (toggleVOScript)
				{
					value = toggleVOScript.isOn;
				} // scriptready
			} // object found

			if (value) {
				PersistentScript.EnableEnglishVoiceOver = true;
				PlayerPrefs.SetInt ("EnableEnglishVoiceOver", 1);
			} else {
				PersistentScript.EnableEnglishVoiceOver = false;
				PlayerPrefs.SetInt ("EnableEnglishVoiceOver", 0);
			}
        } else
        {
            PlayerPrefs.SetInt("SeenLanguageWarning", 1);
            // LanguageWarning must be assigned in the inspector. It is not looked up by name like
            // VOToggle.
            LanguageWarning.SetActive(true);
        }
    } // EnableEnglishVoiceOver

    /// <summary>
    /// Accepting forces voice-over on and checks the toggle so the display matches the stored
    /// value.
    /// </summary>
    public void AcceptLanguageWarning()
    {
        PersistentScript.EnableEnglishVoiceOver = true;
        PlayerPrefs.SetInt("EnableEnglishVoiceOver", 1);
        if (!VOToggle)
            VOToggle = GameObject.Find("ToggleVO");
        if (VOToggle)
        {
            Toggle toggleVOScript = VOToggle.GetComponent<Toggle>();
            if (toggleVOScript)
            {
                // If the toggle's change event calls EnableEnglishVoiceOver, the warning flag is
                // already set by then, so it just reads the state as on.
                toggleVOScript.isOn = true;
            } // scriptready
        } // object found

        LanguageWarning.SetActive(false);
    } // AcceptLanguageWarning

    /// <summary>
    /// Declining stores voice-over off and unchecks the toggle to match.
    /// </summary>
    public void HideLanguageWarning()
    {
        PersistentScript.EnableEnglishVoiceOver = false;
        PlayerPrefs.SetInt("EnableEnglishVoiceOver", 0);
        if (!VOToggle)
            VOToggle = GameObject.Find("ToggleVO");
        if (VOToggle)
        {
            Toggle toggleVOScript = VOToggle.GetComponent<Toggle>();
            if (toggleVOScript)
            {
                toggleVOScript.isOn = false;
            } // scriptready
        } // object found

        LanguageWarning.SetActive(false);
    } // HideLanguageWarning

    public void ToggleDyslexic ()
    {
        bool value = false;
        GameObject toggleDyslexic = GameObject.Find("ToggleDyslexic");
        if (toggleDyslexic)
        {
            Toggle toggleDyslexicScript = toggleDyslexic.GetComponent<Toggle>();
            if (toggleDyslexicScript)
            {
                value = toggleDyslexicScript.isOn;
            }
            // scriptready
        }
        // object found

        if ( value )
        {
            // The stored int and the static are kept equal, so Start can restore the toggle from
            // the static.
            PlayerPrefs.SetInt("useReplacementFont", 1);
            PersistentScript.UseReplacementFont = 1;
        } else
        {
            PlayerPrefs.SetInt("useReplacementFont", 0);
            PersistentScript.UseReplacementFont = 0;
        }

        // The font style is changed after the flag is set, so it reads the new value.
        NCGUI.ChangeFontStyleDyslexic();

    } // ToggleDyslexic

    public void TouchScreen()
    {
        bool value = false;
        GameObject touch = GameObject.Find("ToggleTouch");
        if (touch)
        {
            Toggle touchScript = touch.GetComponent<Toggle>();
            if (touchScript)
            {
                value = touchScript.isOn;
            }
            // scriptready
        }
        // object found

        if ( value )
        {
            PersistentScript.EnablePickerOverride = true;
            // The key winPicker holds the touch picker choice as 1 or 0 and mirrors the static
            // override and the picker frame flag.
            PlayerPrefs.SetInt("winPicker", 1);
			NCGUI.bUsePickerFrame = true;
        } else
        {
            PersistentScript.EnablePickerOverride = false;
            PlayerPrefs.SetInt("winPicker", 0);
			NCGUI.bUsePickerFrame = false;
        }
    }

    /// <summary>
    /// This writes the slider value to the same fields as ClickToContinue. A value above 1.1
    /// therefore shows click to continue as on the next time.
    /// </summary>
    public void SetDurationOfDisplayOfTexts(float value)
    {
        GameObject pers = GameObject.Find("PersistentSettings");
        if (pers)
        {
            PersistentScript persScript = pers.GetComponent<PersistentScript>();
            if (persScript != null)
            {
                persScript.talkingSpeed = value;
                PlayerPrefs.SetFloat("talkingSpeed", value);

                pers.GetComponent<Gui>().timeScaler = value;
            } // script is ready
        } // could find the object
    } // SetDurationOfDisplayOfTexts

    public string GetLang ()
    {
        return PersistentScript.GetStaticSystemLanguage();
    } // GetLang

    /// <summary>
    /// Start syncs every control with the stored settings. The static starting flag is true
    /// throughout, so language toggles switched on here do not mark background events as changed.
    /// It is cleared only at the very end, so everything in between still counts as startup.
    /// </summary>
    public void Start ()
	{
        starting = true;
        string lang = GetLang();
        bool vo = PersistentScript.EnableEnglishVoiceOver;
        VOToggle = GameObject.Find("ToggleVO");
        if (VOToggle)
        {
            Toggle toggleVOScript = VOToggle.GetComponent<Toggle>();
            if (toggleVOScript)
            {
                toggleVOScript.isOn = vo;
            } // scriptready
            EnableOrDisableVOToggle( lang );
        } // object found

        // The language toggle is found by name, as Toggle plus the code, for example ToggleDE.
        // Unknown codes simply find nothing.
        GameObject goLang = GameObject.Find("Toggle"+lang);
        if (goLang)
        {
            Toggle langScript = goLang.GetComponent<Toggle>();
            if (langScript)
            {
                // set the toggle to on
                langScript.isOn = true;
            } // scriptready
        } // object found

        if ( PersistentScript.QualityChoicePlatform ) {

            GameObject goQGood = GameObject.Find("ToggleGood");
            GameObject goQBetter = GameObject.Find("ToggleBetter");
            GameObject goQBest = GameObject.Find("ToggleBest");


            if ( goQGood && goQBetter && goQBest ) 
            {
                Toggle good = goQGood.GetComponent<Toggle>();
                Toggle better = goQBetter.GetComponent<Toggle>();
                Toggle best = goQBest.GetComponent<Toggle>();			

                if ( good && better && best ) 
                {
                    int QS = QualitySettings.GetQualityLevel();
                    // This uses the same pairs as the Toggle Display methods. A level outside 0..5
                    // leaves all three toggles as they were.
                    if ( QS == 3 || QS == 0 ) 
                    {
                        good.isOn  = true;
                        better.isOn = false;
                        best.isOn = false;
                    } else if ( QS == 4 || QS ==1 ) 
                    {
                        good.isOn = false;
                        better.isOn = true;
                        best.isOn = false;
                    } else if ( QS == 5 || QS == 2 ) 
                    {
                        good.isOn = false;
                        better.isOn = false;
                        best.isOn = true;
                    }
                }
            }
        } else
        {
            // no choice - deactivate these options
            GameObject deactivateQ = GameObject.Find("OptionGroupQ");
            if( deactivateQ)
            {
                deactivateQ.SetActive(false);
            }

            GameObject inactiveNelly = GameObject.Find("NellyImage");
            if( inactiveNelly)
            {
                Image inactiveNellyImage = inactiveNelly.GetComponent<Image>();
                if( inactiveNellyImage)
                {
                    inactiveNellyImage.enabled = true;
                }
            }

        }

        bool clicky = false;
        bool touchy = false;
		GameObject pers = GameObject.Find ("PersistentSettings");
		if (pers) {
			PersistentScript persScript = pers.GetComponent<PersistentScript> ();
			if (persScript != null) {
				float talkingSpeed = persScript.GetTalkingSpeed ();
				// With the 1.1 threshold, the stored 10 reads as on and 1 reads as off, with some
				// margin for slider values.
				if (talkingSpeed > 1.1f) {
					clicky = true;
				} else {
					clicky = false;
				}
			} // script is ready

            if( PersistentScript.PickerOverridePlatformIsActive && PersistentScript.EnablePickerOverride)
            {
                touchy = true;
            }
		}// could find the object

        

		GameObject ClickG = GameObject.Find ("ToggleClick");
		if (ClickG) {
			Toggle ClickT = ClickG.GetComponent<Toggle> ();
			if (ClickT) {
				ClickT.isOn = clicky;
			} // scriptready
		} // object found

        bool shaky = PersistentScript.AntiShake;
        GameObject ShakeG = GameObject.Find("ToggleShake");
        if (ShakeG)
        {
            Toggle ShakeT = ShakeG.GetComponent<Toggle>();
            if (ShakeT)
            {
                ShakeT.isOn = shaky;
            } // scriptready
        } // object found

        // The replacement font is stored as 1 for on and 0 for off, never as a bool.
        bool dyslexic = (PersistentScript.UseReplacementFont == 1);
        GameObject DyslexicG = GameObject.Find("ToggleDyslexic");
        if (DyslexicG)
        {
            Toggle DyslexicT = DyslexicG.GetComponent<Toggle>();
            if (DyslexicT)
            {
                DyslexicT.isOn = dyslexic;
            } // scriptready
        } // object found

        // The touch toggle is always hidden here, whatever the stored picker setting.
        GameObject TouchScreenG = GameObject.Find("ToggleTouch");
        if (TouchScreenG)
        {
                TouchScreenG.SetActive( false );
        } // object found





        // sets the VolumeInformation
        int musicVolume = PersistentScript.VolumeMusic;
        int soundVolume = PersistentScript.VolumeSound;

        GameObject musicOutput = GameObject.Find("CurrentMusicValue");
        GameObject soundOutput = GameObject.Find("CurrentSoundValue");
        if (musicOutput)
            musicOutput.GetComponent<Text>().text = "" + musicVolume;
        if (soundOutput)
            soundOutput.GetComponent<Text>().text = "" + soundVolume;
        starting = false;
	} // Start

    public void EnableOrDisableVOToggle(string lang)
    {
        if (!VOToggle)
            VOToggle = GameObject.Find("ToggleVO");
        if (VOToggle)
        {
            // English and German hide the voice-over toggle.
            if (lang.Equals("EN") || lang.Equals("DE"))
            {
                VOToggle.SetActive(false);
            }
            else
            {
                // An already visible toggle only has its label localised again for the new
                // language. A hidden one is just activated.
                if( VOToggle.activeSelf)
                {
                    GameObject desclabel = GameObject.Find("VOToggleLabel");
                    if(desclabel)
                    {
                        NCGUILocalisedText desclabelscript = desclabel.GetComponent<NCGUILocalisedText>();
                        if(desclabelscript)
                        {
                            desclabelscript.Localize();
                        }
                    }
                }
                else
                {
                    VOToggle.SetActive(true);
                }
            }
        }
    }

    public string GetAudioLang ()
    {
        return PersistentScript.GetStaticAudioLanguage();
    } // GetAudioLang

    public bool GetClickToContinue ()
    {
        // sets the toggle to the appropriate value
        float talkingSpeed = PlayerPrefs.GetFloat("talkingSpeed", 1.0f);
        if (talkingSpeed > 1.1f)
        {
            return true;
        } else
        {
            return false;
        } // ifelse
    } // GetClickToContinue


    public void IncreaseMusicVolume ()
    {
        int musicVolume = PersistentScript.VolumeMusic;
        
        // Volume is an integer step from 0 to 10. The engine volume is step divided by 10; for
        // example, step 6 raised to 7 gives 0.7.
        if (musicVolume < 10)
        {
			PersistentScript.VolumeMusic = musicVolume+1;
			// The static, the saved preference and the display all get the new step before the
			// engine volume is set.
			PlayerPrefs.SetInt("VolumeMusic", musicVolume+1);

            GameObject musicOutput = GameObject.Find("CurrentMusicValue");
            if (musicOutput)
                musicOutput.GetComponent<Text>().text = "" + (musicVolume + 1);

            float volume = (float) (musicVolume + 1);
            volume /= 10.0f;

            // set the volume immediately
            GameObject pers = GameObject.Find ("PersistentSettings");
            if (pers) {
                PersistentScript persScript = pers.GetComponent<PersistentScript> ();
                if (persScript) 
                {                                                       
                    persScript.SetMusicVolTo( volume);
                }  
            } // object found

        } // is potentially increasable

    } // IncreaseMusicVolume

    public void DecreaseMusicVolume()
    {
		int musicVolume = PersistentScript.VolumeMusic;

		// The volume stops at 0, so lowering from 1 gives 0.0 and further calls do nothing.
		if (musicVolume > 0)
		{
			PersistentScript.VolumeMusic = musicVolume-1;
			PlayerPrefs.SetInt("VolumeMusic", musicVolume-1);
				
			GameObject musicOutput = GameObject.Find("CurrentMusicValue");
			if (musicOutput)
				musicOutput.GetComponent<Text> ().text = "" + (musicVolume - 1);

            float volume = (float) (musicVolume - 1);
            volume /= 10.0f;
				
			// set the volume immediately
			GameObject pers = GameObject.Find ("PersistentSettings");
			if (pers) {
				PersistentScript persScript = pers.GetComponent<PersistentScript> ();
				if (persScript) 
				{                                                       
					persScript.SetMusicVolTo( volume);
				}  
			} // object found
				
		} // is potentially increasable
    } // DecreaseMusicVolume


    public void IncreaseSoundVolume ()
    {
		int soundVolume = PersistentScript.VolumeSound;

		// Sound uses the same 0 to 10 scale as music; for example, step 9 raised to 10 gives full
		// volume of 1.0.
		if (soundVolume < 10)
		{
			PersistentScript.VolumeSound = soundVolume+1;
			PlayerPrefs.SetInt("VolumeSound", soundVolume+1);
				
			GameObject soundOutput = GameObject.Find("CurrentSoundValue");
			if (soundOutput)
				soundOutput.GetComponent<Text>().text = "" + (soundVolume + 1);

            float volume = (float) (soundVolume + 1);
            volume /= 10.0f;
				
			// set the volume immediately
			GameObject pers = GameObject.Find ("PersistentSettings");
			if (pers) {
				PersistentScript persScript = pers.GetComponent<PersistentScript> ();
				if (persScript) 
				{                                                       
					persScript.SetSoundVolTo( volume);
				}  
			} // object found	
				
		} // is potentially increasable

    } // IncreaseSoundVolume

    public void DecreaseSoundVolume ()
    {
		int soundVolume = PersistentScript.VolumeSound;
		
		// Sound volume stops at 0, the same as music volume.
		if (soundVolume > 0)
		{
			PersistentScript.VolumeSound = soundVolume-1;
			PlayerPrefs.SetInt("VolumeSound", soundVolume-1);
				
			GameObject soundOutput = GameObject.Find("CurrentSoundValue");
			if (soundOutput)
				soundOutput.GetComponent<Text>().text = "" + (soundVolume - 1);

            float volume = (float) (soundVolume - 1);
            volume /= 10.0f;
				
			// set the volume immediately
			GameObject pers = GameObject.Find ("PersistentSettings");
			if (pers) {
				PersistentScript persScript = pers.GetComponent<PersistentScript> ();
				if (persScript) 
				{                                                       
					persScript.SetSoundVolTo( volume);
				}  
			} // object found
				
		} // is potentially increasable

    } // DecreaseSoundVolume

} // settingsscript
