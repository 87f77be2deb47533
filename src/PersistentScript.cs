/*
 * A MonoBehaviour that survives scene loads and holds this game's platform flags, audio mixer
 * controls, language choice and saved player state. Awake marks its GameObject DontDestroyOnLoad
 * and stores the instance in the static field me, which the static helpers use to reach the mixer
 * snapshots and delayed level loading. Start measures the screen, sets the aspect-ratio and tablet
 * flags, copies preferences into static fields and then sets PersistentScriptInitialized. Integer
 * settings pass through the static GameStateSettings dictionary: plain keys are loaded lazily from
 * NCPlayerPrefs, while all-number "dialogue addresses" are prefixed with ActiveDialogue. Dialogue
 * option lists, the inventory and per-level character positions are kept in NCPlayerPrefs as
 * delimited strings or numbered keys, and PlayerPrefs.Save is called on focus loss, pause and
 * quit.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

/// <summary>
/// The instance must sit on the same GameObject as a FileLoader and an EffectsPlayer, because the
/// language setters fetch them with GetComponent and use the result without a null check.
/// </summary>
public class PersistentScript : MonoBehaviour {

	// ***************************
	// platform specific settings
	
    bool mobileDevice = true; 
    /// <summary>
    /// These three flags are constant for this build and are read only through GetMobileDevice,
    /// GetiOS and GetAndroid.
    /// </summary>
    bool iOS = false;        
    bool android = true;
    bool wsa = false;        

    public bool EnablePortrait = true;
    public bool ReturnedFromGame { get; set; } // needed on iPhone because portrait/horizontal switchings cause error there
	public bool ShowRating { get; set; }
	
 	public bool SplashSeenAlready = false;

	public bool DeactivateGamePad = false;


	/// <summary>
	/// Set once in Start from Screen.width and Screen.height, in pixels, and not updated
	/// afterwards.
	/// </summary>
	public float ScreenW { get; set; }
    public float ScreenH { get; set; }
    float aspectRatio { get; set; }
    
    public ScreenOrientation OrientationAtStart { get; set; }
    /// <summary>
    /// Start sets at most one of the three aspect flags, and only ever sets them to true, so all
    /// three stay false for ratios near square.
    /// </summary>
    public bool AspectRatioiPhone5 { get; set; }
    public bool AspectRatioiPhone4 { get; set; }
    public bool AspectRatioiPad { get; set; }
    /// <summary>
    /// Start sets this to true when the shorter screen side is more than 4 inches, which also sets
    /// VerySmallScreen to the opposite value.
    /// </summary>
    public static bool Tablet{ get; set;}

    public static bool UseVignette { get; set; }
    public static bool UseBloom { get; set; }

    // GameStateSettings: keeping the saved player settings once we loaded them
    // next to that we can dynamically change the settings to swith between language, dialouges and so on
    public static Dictionary<string, int> GameStateSettings = new Dictionary<string, int>();
    /// <summary>
    /// Holds a two-letter code such as "EN" once GetTheSystemLanguage or SetTheSystemLanguage has
    /// run; any other length makes the getter look the code up again.
    /// </summary>
    public static string theSystemLanguage { get; set; }
    public string theAudioLanguage { get; set; }
    
    /// <summary>
    /// Name of the item currently selected, cached together with activeInventorySet so
    /// GetActiveInventory reads NCPlayerPrefs at most once.
    /// </summary>
    public static string activeInventory = string.Empty;
    public static bool activeInventorySet = false;

    /// <summary>
    /// Every change to GameStateSettings below sets this to false, and nothing below sets it back
    /// to true.
    /// </summary>
    public bool unchangedPrefs = false;
    /// <summary>
    /// Refreshed from the "talkingSpeed" preference in Start and on each GetTalkingSpeed call, with
    /// 1.0 as the default.
    /// </summary>
    public float talkingSpeed = 1.0f;
    public float UnitsPerSecond = 0.1f;
    
    /// <summary>
    /// Comma separates the option numbers of the dialogue lists, and semicolon separates the
    /// inventory item names.
    /// </summary>
    char[] delimiterChars = { ',' };
    char[] delimiterCharsForStrings = { ';' };

    /// <summary>
    /// Turns true at the end of Start, after the static preference fields below have been loaded.
    /// </summary>
    public static bool PersistentScriptInitialized = false;
    public static bool PickerOverridePlatformIsActive = false;
    public static bool AntiShake = false;
    /// <summary>
    /// Loaded in Start from "VolumeMusic" and "VolumeSound", each with 10 as the default.
    /// </summary>
    public static int VolumeMusic = 0;
    public static int VolumeSound = 0;
    public static int UseReplacementFont = 0;
	public static bool VerySmallScreen = false;
    public static bool EnableEnglishVoiceOver = false;
    public static bool EnablePickerOverride = false;

    public bool checkSerial = false;
    public string startDate ="";
    /// <summary>
    /// Tri-state caches: -1 means not yet determined, 0 means false and 1 means true, so the lookup
    /// behind each runs at most once per process.
    /// </summary>
    static int gameCircleCache = -1;
    static int LowMemoryCache = -1;
    public bool checkStartDate = false;
    public bool SteamBuild = false;

    // some sound settings
    public AudioMixerSnapshot paused;
    /// <summary>
    /// Mixer snapshots set in the Inspector; the transition methods below switch between them and
    /// dereference them without null checks, except in SwitchToUnpausedSoundStatic.
    /// </summary>
    public AudioMixerSnapshot unpaused;
    public AudioMixerSnapshot levelChange;
    /// <summary>
    /// Must expose the "MusicVolume" and "EffectsVolume" parameters that SetMusicVolTo and
    /// SetSoundVolTo write.
    /// </summary>
    public AudioMixer Mastermixer;
    
    // testmode for the crosspromo
    public static bool testMode = false;
    public static string otherBanner = string.Empty;
    public static string IxvatosAdress = "http://www.developer.example/";

	public bool OneClickPickerIsActive = false;  
	


	public static bool IsWindows10UserInteractionModeTouch{
		get{
			bool windowsMobileMode = false;

			if((bool) windowsMobileMode){
				WSATouchHasBeenUsed = true;
			}

			return windowsMobileMode;
		}	
	}
	
	public static bool IsWindowsMobile{
		get{

			return false;
		}
	}
	
	public static bool WSATouchHasBeenUsed = false;
    
    // set this to true to turn on two storeys in QM in relevant levels (exists as of Aug 2013, may change in the future)
    public bool twoStoreysInQM = false;

    /// <summary>
    /// The instance stored by Awake and Start; the static helpers test it with UnityEngine.Object's
    /// bool conversion, which is false for null or destroyed objects.
    /// </summary>
    private static PersistentScript me;
	
	
	/// <summary>
	/// LowMemoryCache starts at -1 and is assigned only in this getter, so the memory check runs on
	/// the first call and later calls return the stored answer.
	/// </summary>
	public static bool LowQualityDevice{
		get{
			if(LowMemoryCache == 0){
				// the user has previously choosen that his device is not low memory
				return false;
			}else if(LowMemoryCache == 1){
				// the user has previously choosen that his device is low memory
				return true;
			}else{
				// determine if it is low memory
				if(LowMemoryDevice){
					LowMemoryCache = 1;
					return true;
				}else{
					LowMemoryCache = 0;
					return false;
				}
			}
		}	
	}
	
	public static bool LowMemoryDevice{
		get{
            // SystemInfo reports both sizes in megabytes; values of 5 or less are ignored and
            // treated as unknown, so a device reporting 0 is not flagged. For example, 256 MB of
            // graphics memory returns true, and 2048 MB of both returns false.
            float gM = SystemInfo.graphicsMemorySize;
            float sM = SystemInfo.systemMemorySize;
            if(gM > 5 && gM < 512){
                return true;
            }
            if(sM > 5 && sM < 512){
                return true;
            }

            return false;
		}
	}
	
	
	
	
	public static bool AmazonKindle{
		get{
			// GameObject.Find runs only on the first call; the result is kept in gameCircleCache,
			// so an object with that name created later does not change the answer.
			if(gameCircleCache == -1){
				GameObject obj = GameObject.Find("GameCircleManager");
				if(obj != null){
					gameCircleCache = 1;
					return true;
				}else{
					gameCircleCache = 0;
					return false;
				}
			}else{
				if(gameCircleCache == 0){
					return false;
				}else{
					return true;
				}
			}
		}	
	}
	
	// these are platform decisions

    internal static bool CanBannersBeLoaded(){
		return true;
    }
    
    /// <summary>
    /// Fixed answers for this build, except NewsPlatform, which is false exactly when AmazonKindle
    /// is true.
    /// </summary>
    public static bool LowerQualityPlatform { get { return true; } }
    public static bool TouchPlatform { get { return true; } }
    public static bool ScreenshotBugPlatform { get { return false; } }
    public static bool NewsPlatform { 
    	get { 
    		if(AmazonKindle){
    			return false;
    		}else{
    			return true;
    		}
    	} 
    }
    public static bool SplashPlatform { get { return true; } }
    public static bool BannerPlatform { get { return true; } }
    public static bool MobilePlatform { get { return true; } }
    public static bool GamePadPlatform { get { return false; } }
    public static bool KeyboardPlatform { get { return true; } }
    public static bool BlockingVideoPlatform { get { return true;  } }
    public static bool NonLinearGammaPlatform { get { return true; } }
    public static bool QualityChoicePlatform { get { return true; } }
    // this platform is not a touch device but uses touch controls (for example surface rt)
    public static bool WindowsPlatformWithTouch { get { return false; } }

    /// <summary>
    /// Picks the cross-promotion list for the store variant detected by AmazonKindle.
    /// </summary>
    public static string GetBannerURL(){
        if(!AmazonKindle){
            return "https://www.publisher-de.example/nellycootalot/NCCrossPromoAndroid/CrossPromo.plist";
        }
        return "https://www.publisher-de.example/nellycootalot/NCCrossPromoAmazon/CrossPromo.plist";
    }

    public static string GetNewsURL(){
        // On the AmazonKindle variant the language is ignored and the English news list is
        // returned; otherwise DE and FR get their own lists and every other code gets English.
        string lang = GetStaticSystemLanguage();
        string url = "http://www.publisher-uk.example/iOS_Info.en/news.plist";
        if(!AmazonKindle){
            if(lang.Equals("DE")){
                url = "https://www.publisher-de.example/android_Info.de/news.plist";
            }else if(lang.Equals("FR")){
                url = "http://www.publisher-eu.example/android_Info.fr/news.plist";
            }else{
                url = "http://www.publisher-uk.example/android_Info.en/news.plist";
            }
        }
        return url;
    }

    /// <summary>
    /// Returns a store link prefix ending in a query parameter, to which an app identifier is
    /// appended.
    /// </summary>
    public static string GetURLToLinkTo(){
        if(!AmazonKindle){
            return "https://play.google.com/store/apps/details?id=";
        }
        if(AmazonKindle){
            return "amzn://apps/android?p=";
        }
        return string.Empty;
    }

    /// <summary>
    /// Chooses by the stored or device language code: DE and FR have their own pages, and every
    /// other code falls back to the English one.
    /// </summary>
    public static string GetInAppNewsURL(){
        string lang = GetStaticSystemLanguage();
        if(lang.Equals("DE")){
            return "https://www.publisher-de.example/nellycootalot/inAppNews.shtml";
        }
        if(lang.Equals("FR")){
            return "http://www.publisher-eu.example/nellycootalot/inAppNews.shtml";
        }
        return "http://www.publisher-uk.example/nellycootalot/inAppNews.shtml";
    }

    public static string GetSplashURL(){
        if(!AmazonKindle){
            return "http://www.publisher-de.example/nellycootalot/NCSplash/SplashAndroid.plist";
        }
        if(AmazonKindle){
            return "http://www.publisher-de.example/nellycootalot/NCSplash/SplashAmazon.plist";
        }
        return "http://www.publisher-de.example/nellycootalot/NCSplash/Splash.plist";
    }

    public static string GetLocalizedURL(){
        string lang = GetStaticSystemLanguage();
        if(lang.Equals("DE")){
            return "https://www.publisher-de.example/";
        }
        if(lang.Equals("FR")){
            return "http://www.publisher-eu.example/";
        }
        return "http://www.publisher-uk.example/";
    }

    /// <summary>
    /// Input is a linear 0..1 level; values outside that range are ignored and the mixer is left
    /// unchanged.
    /// </summary>
    public void SetMusicVolTo(float mv){
        if(mv >= 0.0f && mv <= 1.0f){
            float musV = -40f;
            // Maps the level to -40..0 through a square root, so low settings rise faster. For
            // example, mv = 0.25 gives sqrt 0.5, which is -40 + 20 = -20.
            musV = musV + ((float)Math.Sqrt((double)mv) * 40f);
            // At or below 0.01 the value jumps to -80, the mixer's lowest attenuation, so that the
            // track is silent rather than only quiet at -36.
            if(mv <= 0.01f){
                musV = -80.0f;
            }
            Mastermixer.SetFloat("MusicVolume", musV);
        }
    }

    /// <summary>
    /// Same curve as SetMusicVolTo, applied to the "EffectsVolume" parameter; for example sv = 1
    /// gives 0 and sv = 0 gives -80.
    /// </summary>
    public void SetSoundVolTo(float sv){
        if(sv >= 0.0f && sv <= 1.0f){
            float musV = -40f;
            musV = musV + ((float)Math.Sqrt((double)sv) * 40f);
            if(sv <= 0.01f){
                musV = -80.0f;
            }
            Mastermixer.SetFloat("EffectsVolume", musV);  
        }
    }

    public void SwitchToPausedSound(){

        // A transition time of 0.001 seconds makes the snapshot switch effectively immediate.
        paused.TransitionTo(0.001f);
    }
    
    public void SwitchToUnpausedSound(){

        unpaused.TransitionTo(0.001f);
    }
    
    /// <summary>
    /// Static entry point for code without a reference to the instance; it does nothing until Awake
    /// has set me, or when the unpaused snapshot is not assigned.
    /// </summary>
    public static void SwitchToUnpausedSoundStatic(){
        if((bool)me){
            if((bool)me.unpaused){
                me.unpaused.TransitionTo(0.001f);
            }
        }
    }
    
    public void SwitchToLevelChangeSound(){
        
        // Fades to the level-change snapshot over one second; SwitchToLevelChangeSoundQuickly does
        // the same almost instantly, and EndLevelChangeSound returns to unpaused over 0.2 seconds.
        levelChange.TransitionTo(1.0f);
    }

    public void SwitchToLevelChangeSoundQuickly(){
        
        levelChange.TransitionTo(0.001f);
    }

    public void EndLevelChangeSound(){
        
        unpaused.TransitionTo(0.2f);
    }

    /*
     * Some statics for level loading
     */
    public static int GetLoadedLevel()
    {

        // Returns the active scene's index in the build settings, which is the same index
        // LoadTheLevel accepts.
        return SceneManager.GetActiveScene().buildIndex;
    }

    public static int GetCountOfAllLevels()
    {
        
        return SceneManager.sceneCountInBuildSettings;
    }

   public static void LoadTheLevel(int nextLevel){

	 SceneManager.LoadScene(nextLevel);
   
   }

   /// <summary>
   /// Schedules LoadZero through Invoke by its string name after 0.01 seconds, so renaming LoadZero
   /// silently stops this; nothing happens before Awake has set me.
   /// </summary>
   public static void InvokeLoadLevelZero(){
   		if((bool)me){
            me.Invoke("LoadZero", 0.01f);   		
   		}
    }
    
    public void LoadZero(){
        PersistentScript.LoadTheLevel(0);
    }
    
    
    /// <summary>
    /// Plain keys are loaded from NCPlayerPrefs on first use and cached. Dialogue addresses are
    /// never read from NCPlayerPrefs: the raw key is tried first, then, if it has no dot,
    /// ActiveDialogue plus "." plus the key, and 0 when neither is cached.
    /// </summary>
    public int GetSettingNew(string settingsstring){
        
        if(GameStateSettings.ContainsKey(settingsstring)){
            return GameStateSettings[settingsstring];
        }else{
            
            if(IsDialogueAdress(settingsstring)){
            
                if(ActiveDialogue != null){
                    if(settingsstring.IndexOf('.') == -1){
                        settingsstring = ActiveDialogue + "." + settingsstring;
                        if(GameStateSettings.ContainsKey(settingsstring)){
                            return GameStateSettings[settingsstring];
                        }
                    }
                }
                
                // no setting yet, return 0
                return 0;
            }else{
                // Adding a new key here also counts as a change to the dictionary, so the dirty
                // flag is cleared as for a write.
                unchangedPrefs = false;
                // save it to dictionary
                int resPref = NCPlayerPrefs.GetInt(settingsstring, 0);
                GameStateSettings.Add(settingsstring, resPref);
                return resPref;
            }
        }
    }
    
    /// <summary>
    /// Dialogue addresses without a dot are prefixed with this name; while it is null they are used
    /// unprefixed.
    /// </summary>
    public string ActiveDialogue { get; set; }
    
    
    /// <summary>
    /// Unlike GetSettingNew, a dialogue address with no dot is prefixed before any lookup. For
    /// example, with ActiveDialogue "Intro", "12" is looked up as "Intro.12", and 0 is returned
    /// when that key is not cached.
    /// </summary>
    public int GetSetting(string settingsstring){

        if(IsDialogueAdress(settingsstring)){
            
            if(settingsstring.IndexOf('.') == -1){
                if(ActiveDialogue != null){
                    settingsstring = ActiveDialogue + "." + settingsstring;
                }
            }


			if(GameStateSettings.ContainsKey(settingsstring)){
				
				return GameStateSettings[settingsstring];
			}else{
				
				// no setting yet, return 0
				return 0;
			}
        }else{ 
			// Plain keys are read from NCPlayerPrefs once, with 0 as the default, and then served
			// from the dictionary.
			if(GameStateSettings.ContainsKey(settingsstring)){
				return GameStateSettings[settingsstring];
			}else{
                unchangedPrefs = false;
				// save it to dictionary
				int resPref = NCPlayerPrefs.GetInt(settingsstring, 0);
				GameStateSettings.Add(settingsstring, resPref);
				return resPref;
			}
        }
    }
    
    public float GetTalkingSpeed(){
        // Reads the preference on every call, so a value written elsewhere is seen without calling
        // Start again.
        talkingSpeed = PlayerPrefs.GetFloat("talkingSpeed", 1.0f);
        return talkingSpeed;
    }

    /// <summary>
    /// Returns early when the cached value already equals value, so NCPlayerPrefs is written only
    /// for real changes, and here this includes dialogue addresses after they are prefixed.
    /// </summary>
    public void SetSettingNew(string settingsstring, int value){
    
        if(IsDialogueAdress(settingsstring)){
            if(settingsstring.IndexOf('.') == -1){
                if(ActiveDialogue != null){
                    settingsstring = ActiveDialogue + "." + settingsstring;
                }
            }

            if(GameStateSettings.ContainsKey(settingsstring)){
                if(GameStateSettings[settingsstring] == value){
                    return;
                }else{
					GameStateSettings[settingsstring] = value;
					unchangedPrefs = false;
                }
            }else{
                GameStateSettings.Add(settingsstring, value);
                unchangedPrefs = false;
            }
        }else{          
            if(GameStateSettings.ContainsKey(settingsstring)){
                if(GameStateSettings[settingsstring] == value){
                    return;
                }else{
                    unchangedPrefs = false;
					GameStateSettings[settingsstring] = value;  	
                }
            }else{
                GameStateSettings.Add(settingsstring, value);
                unchangedPrefs = false;
            }
        }
        NCPlayerPrefs.SetInt(settingsstring, value);
    }
    
    /// <summary>
    /// Dialogue addresses are put into the dictionary before the comparison below, so GetSetting
    /// then returns the new value and they are not written to NCPlayerPrefs; they live only in
    /// GameStateSettings.
    /// </summary>
    public void SetSetting(string settingsstring, int value){
    	
           if(IsDialogueAdress(settingsstring)){

                if(settingsstring.IndexOf('.') == -1){
                    if(ActiveDialogue != null){
                        settingsstring = ActiveDialogue + "." + settingsstring;
                    }
                }

		        if(GameStateSettings.ContainsKey(settingsstring)){
		            unchangedPrefs = false;
		            GameStateSettings[settingsstring] = value;
		            
		        }else{
		            GameStateSettings.Add(settingsstring, value);
		            unchangedPrefs = false;
		        }
		    }

			// For a plain key, GetSetting may load the stored value first; NCPlayerPrefs is
			// written only when that differs from value.
			if(GetSetting(settingsstring) != value){
				// save value to file
			    NCPlayerPrefs.SetInt(settingsstring, value);    
			}
			
			// Ensures the dictionary holds value even for a plain key that GetSetting has just
			// loaded from storage.
			if(GameStateSettings.ContainsKey(settingsstring)){
	            unchangedPrefs = false;
				GameStateSettings[settingsstring] = value;	
	        }else{
	            GameStateSettings.Add(settingsstring, value);
	            unchangedPrefs = false;
	        }
    	
    }
    
    /// <summary>
    /// String settings bypass GameStateSettings and go straight to NCPlayerPrefs, with an empty
    /// string as the default on read.
    /// </summary>
    public void SetSettingsString(string settingsstring, string value){
    	NCPlayerPrefs.SetString(settingsstring, value);
    }
    
    public string GetSettingsString(string settingsstring){
    	return NCPlayerPrefs.GetString(settingsstring, string.Empty);
    }

    /// <summary>
    /// Any nonzero stored integer reads as true; Set writes 1 or 0 through SetSetting, so the same
    /// dialogue-address scoping applies.
    /// </summary>
    public bool Get(string settingsstring){
    
        if(GetSetting(settingsstring) != 0){
            return true;
        }else{
            return false;
        }
    }
    
    public void Set(string settingsstring, bool value){
        if(value){
            SetSetting(settingsstring, 1);
        }else{
            SetSetting(settingsstring, 0);
        }
    }
    
    /// <summary>
    /// Flushes Unity's PlayerPrefs to disk; the application focus, pause and quit handlers below
    /// rely on it.
    /// </summary>
    public void SaveCurrentSettings(){
        PlayerPrefs.Save();
    }


    /**
        SETTING A LEVEL POSITION FOR NELLY
    **/
    Vector3 currentNellyPos = Vector3.zero;
    /// <summary>
    /// In-memory copies only; neither overload of SetNellysCurrentSettings writes them to storage.
    /// </summary>
    Vector3 currentNellySize = Vector3.zero;

    //Save settings:
    public void SetNellysCurrentSettings(MoveObject nmo, int level){
        Vector3 v = nmo.GetPosition();
        currentNellyPos.x = v.x;
        currentNellyPos.y = v.y;
        currentNellyPos.z = v.z;

        Vector3 s = nmo.GetSize();
        currentNellySize.x = s.x;
    }
    
    
    public void SetNellysCurrentSettings(Vector3 cp, float sizex, float sizez, int level)
    {
        currentNellyPos.x = cp.x;
        currentNellyPos.y = cp.y;
        currentNellyPos.z = cp.z;
        
        currentNellySize.x = sizex;
        currentNellySize.z = sizez;
    }


	/// <summary>
	/// Keys are built as the level number, a space and a name, for example level 3 gives "3
	/// nellyXPos". Missing keys give 0, so an unsaved level puts the mover at the origin with size
	/// 0.
	/// </summary>
	public void InitializeNellysMover(MoveObject nmo, int level){
		

		float posX = NCPlayerPrefs.GetFloat(level + " nellyXPos", 0.0f);
		float posY = NCPlayerPrefs.GetFloat(level + " nellyYPos", 0.0f);
		float posZ = NCPlayerPrefs.GetFloat(level + " nellyZPos", 0.0f);
		float size = NCPlayerPrefs.GetFloat(level + " nellysSize", 0.0f);
		float sizeZ = 1.0f;
		 
		
		Vector3 newCP = new Vector3(posX, posY, posZ);
		// The target position and size are both set before Unsuspend, so the mover resumes with
		// the restored values.
		nmo.SetTargetPosition(newCP, true);
		nmo.SetTargetSize(new Vector3(size, size, sizeZ), true);
		
		nmo.Unsuspend();
	}
	
	// emergency saving on certain app state changes: Focus, Pause or Shutdown
	private void OnApplicationFocus(bool focusStatus){
		// Saves when focus is lost, which also covers platforms where OnApplicationQuit is not
		// reliably called.
		if(!focusStatus){
			SaveCurrentSettings();
		}
	}
	
	private void OnApplicationPause(bool pauseStatus){
		if(pauseStatus == true){
			SaveCurrentSettings();
		}
	}
	
	// on Windows Mobile you cannot rely on OnApplicationQuit, therefore we save on focus loss
	private void OnApplicationQuit(){
		SaveCurrentSettings();
	}

    
    /// <summary>
    /// The stored size serves as the presence marker: anything with an absolute value above 0.01
    /// counts as a saved position.
    /// </summary>
    public bool NellysPositionInLevelDoesExist(int level){

		float size = NCPlayerPrefs.GetFloat(level + " nellysSize", 0.0f);
		if(Math.Abs(size) > 0.01f){
			return true;
		}else{
		    return false;	
		}
    }
    
    /// <summary>
    /// Writing 0 to all four keys, rather than deleting them, makes NellysPositionInLevelDoesExist
    /// report false for this level afterwards.
    /// </summary>
    public void ResetNellysPositionInLevel(int level){

		// delete player entry
		NCPlayerPrefs.SetFloat(level + " nellyXPos", 0.0f);
		NCPlayerPrefs.SetFloat(level + " nellyYPos", 0.0f);
		NCPlayerPrefs.SetFloat(level + " nellyZPos", 0.0f);
		NCPlayerPrefs.SetFloat(level + " nellysSize", 0.0f);
		
    }
    
    // delete all dialogue start settings (i.e. on reset), usually done when app is going to pause and lose contact
	public void ClearGameSettings(){
		// Dialogue-address values stored with SetSetting exist only in this dictionary and are
		// lost; plain keys are reloaded from NCPlayerPrefs on their next read.
		GameStateSettings.Clear();
	} 
	
	public static void ClearGameSettingsStatic(){
	    GameStateSettings.Clear();
	}
	
	
	// MANAGING THE DIALOGUE STATES (what options are enabled, what options are disabled)
	public void SetValidForDialogue(string dialogueName, List<int> validParts){
	    
	    // Joins the options with commas, for example [1, 3] gives "1,3", and stores them under the
	    // bare dialogue name. An empty list writes nothing, so any earlier value stays.
	    string valid = string.Empty;
	    bool first = true;
	    
	    foreach(int option in validParts){
	        if(!first){
	            valid = valid + "," + option;
	        }else{
	            valid = option.ToString();
	            first = false;
	        }
	    }
	    
	    if(!valid.Equals(string.Empty)){
	        NCPlayerPrefs.SetString(dialogueName, valid);
	    }
	    
	}
	
	/// <summary>
	/// A null name returns null, while an unknown name returns an empty list from
	/// GetListItemsForKey.
	/// </summary>
	public List<int> GetDisabledForDialogueName(string dialogueName){
	    if(dialogueName == null){
	        return null;
	    }
         if(dialogueName.IndexOf(' ') > -1){
            dialogueName = dialogueName.Trim();
        }
        // The four list keys are the prefix "disabledFor" or "enabledFor", optionally followed by
        // "Always", and then the trimmed dialogue name.
        return GetListItemsForKey("disabledFor" + dialogueName);
	}
	
	public List<int> GetEnabledForDialogueName(string dialogueName){
	    if(dialogueName == null){
	        return null;
	    }
        if(dialogueName.IndexOf(' ') > -1){
            dialogueName = dialogueName.Trim();
        }
        return GetListItemsForKey("enabledFor" + dialogueName);
	}
	
    public List<int> GetAlwaysDisabledForDialogueName(string dialogueName){
        if(dialogueName == null){
            return null;
        }
        if(dialogueName.IndexOf(' ') > -1){
            dialogueName = dialogueName.Trim();
        }
        return GetListItemsForKey("disabledForAlways" + dialogueName);
    }
        
    public List<int> GetAlwaysEnabledForDialogueName(string dialogueName){
        if(dialogueName == null){
            return null;
        }
        if(dialogueName.IndexOf(' ') > -1){
            dialogueName = dialogueName.Trim();
        }
        return GetListItemsForKey("enabledForAlways" + dialogueName);
    }
	
	/// <summary>
	/// Parses a comma list of integers. For example, "3,5,,7" gives [3, 5, 7] and "4" gives [4],
	/// while an empty or missing value gives an empty list. A non-numeric entry makes Int32.Parse
	/// throw FormatException.
	/// </summary>
	public List<int> GetListItemsForKey(string key){
	    string all = NCPlayerPrefs.GetString(key, string.Empty);
        if(all.IndexOf(' ') > -1){
            all = all.Trim();
        }
        
	    if(all.Equals(string.Empty)){
			return new List<int>();
	    }
	    
	    List<int> dd = new List<int>();
	    
	    if(all.IndexOf(',') > -1){
			string[] words = all.Split(delimiterChars);
		    int len = words.Length;
		    
		    for(int i = 0; i < len; i++){
		        string str = words[i];
		        // Empty entries from doubled or trailing commas are skipped.
		        if(!string.IsNullOrEmpty(str)){
  					dd.Add(Int32.Parse(str));   
		        }
			}
		    
	    }else{
	    	dd.Add(Int32.Parse(all));
	    }
	    return dd;
	}

	/// <summary>
	/// Writes the option both to the normal list and, through the "Always" prefix, to the key read
	/// by GetAlwaysDisabledForDialogueName.
	/// </summary>
	public void AlwaysDisableNumberInDialogue(string dialogueName, int optionToTurnOff){
	    DisableNumberInDialogue(dialogueName, optionToTurnOff);
	    DisableNumberInDialogue("Always" + dialogueName, optionToTurnOff);
	}

	/// <summary>
	/// Mirrors AlwaysDisableNumberInDialogue for the enabled lists.
	/// </summary>
	public void AlwaysEnableNumberInDialogue(string dialogueName, int optionToTurnOn){
	    EnableNumberInDialogue(dialogueName, optionToTurnOn);
	    EnableNumberInDialogue("Always" + dialogueName, optionToTurnOn);
	}

	/// <summary>
	/// Appends one option to the comma list, doing nothing if the option is already present. For
	/// example, "disabledForShop" holding "2" becomes "2,5" after disabling 5. Nothing is ever
	/// removed from the list here.
	/// </summary>
	public void DisableNumberInDialogue(string dialogueName, int optionToTurnOff){
	    if(dialogueName != null){
	        // Trimming here matches the trim in GetDisabledForDialogueName, so the duplicate check
	        // and the write use the same key.
	        dialogueName = dialogueName.Trim();
	    }else{
	        return;
	    }

	    List<int> disabled = GetDisabledForDialogueName(dialogueName);
	    if(disabled.Contains(optionToTurnOff)){
	        return;
	    }

	    string key = "disabledFor" + dialogueName;
	    string current = NCPlayerPrefs.GetString(key, string.Empty);
	    if(!current.Equals(string.Empty)){
	        current = current + "," + IntToString(optionToTurnOff);
	    }else{
	        current = optionToTurnOff.ToString();
	    }

	    if(!string.IsNullOrEmpty(current)){
	        NCPlayerPrefs.SetString(key, current);
	    }
	}

	/// <summary>
	/// Appends one option to the enabled list for the dialogue, skipping options that are already
	/// present; a null name does nothing.
	/// </summary>
	public void EnableNumberInDialogue(string dialogueName, int optionToTurnOn){
	    if(dialogueName == null){
	        return;
	    }

	    dialogueName = dialogueName.Trim();
	    List<int> enabled = GetEnabledForDialogueName(dialogueName);
	    if(enabled.Contains(optionToTurnOn)){
	        return;
	    }

	    // The name is trimmed above, as GetEnabledForDialogueName trims it, so the same key is
	    // read and written.
	    string key = "enabledFor" + dialogueName;
	    string current = NCPlayerPrefs.GetString(key, string.Empty);
	    if(!current.Equals(string.Empty)){
	        current = current + "," + IntToString(optionToTurnOn);
	    }else{
	        current = optionToTurnOn.ToString();
	    }

	    if(!string.IsNullOrEmpty(current)){
	        NCPlayerPrefs.SetString(key, current);
	    }
	}
	
	private void Awake() {
		// Keeps this GameObject, and with it the FileLoader and EffectsPlayer the language setters
		// look up, alive across SceneManager.LoadScene calls.
		GameObject.DontDestroyOnLoad(transform.gameObject);
		me = this;
		
		// Deactivates a controller object found by this fixed name, if the scene has one.
		GameObject controller = GameObject.Find("SteamControllerObject");
		if((bool)controller){
			controller.SetActive(false);
		}
		
	}
	    
    private static float screenHeight = 0.0f;
    private static float screenWidth = 0.0f;

    private static PersistentScript lastPersistantScript = null;
    
    private void Start() {
    
        // From here on, AlreadyExists returns true.
        lastPersistantScript = this;
    
    	ShowRating = false; 

		ScreenW = Screen.width;
		ScreenH = Screen.height;
		aspectRatio = ScreenW / ScreenH;

		
    	// Classifies by the long-to-short ratio in either orientation. For example, 1920x1080 is
    	// 1.78, which sets the iPhone5 flag; 960x640 is 1.5, which sets iPhone4; 1024x768 is 1.33,
    	// which sets iPad; and 1080x1920 is 0.56, below 1/1.7, which also sets iPhone5.
    	if( aspectRatio > 1.7f || aspectRatio < 1f / 1.7f){
			AspectRatioiPhone5 = true;
    	}else if( aspectRatio > 1.45f || aspectRatio < 0.67f){
			AspectRatioiPhone4 = true;
    	}else if( aspectRatio > 1.3f || aspectRatio < 0.78f){
			AspectRatioiPad = true;
    	}
    	
    	Tablet = false;
		// Screen.dpi is 0 when the device does not report it; then the size check is skipped and
		// the device counts as not a tablet.
		float dpi = Screen.dpi;
		if(dpi > 90){
			float w,h;
			// Puts the shorter side in h whatever the orientation. For example, 1536x2048 at 264
			// dpi gives h of about 5.8, a tablet, while 1080x1920 at 440 dpi gives about 2.5, not
			// a tablet.
			if(ScreenH < ScreenW){
				h = ScreenH / dpi;
				w = ScreenW / dpi;
			}else{
				h = ScreenW / dpi;
				w = ScreenH / dpi;
			}

			// basically in inches
			if(h > 4f){
				Tablet = true;
			}
		}
		
		if(Tablet){
			VerySmallScreen = false;
		}else{
			VerySmallScreen = true;
		}
		
        // Fills the static language code once here, so static helpers that read theSystemLanguage
        // see a value after Start.
        theSystemLanguage = GetTheSystemLanguage();
		talkingSpeed = PlayerPrefs.GetFloat("talkingSpeed", 1.0f);
		AntiShake = (PlayerPrefs.GetInt("AntiShake", 0) == 1);
		EnableEnglishVoiceOver = (PlayerPrefs.GetInt("EnableEnglishVoiceOver", 0) == 1);
		VolumeMusic = PlayerPrefs.GetInt("VolumeMusic", 10);
		VolumeSound = PlayerPrefs.GetInt("VolumeSound", 10);
		UseReplacementFont = PlayerPrefs.GetInt("useReplacementFont", 0);
		// Any positive stored value enables the override, but NCGUI.bUsePickerFrame is turned on
		// only when OneClickPickerIsActive is also set on this instance.
		EnablePickerOverride = (PlayerPrefs.GetInt("winPicker", 0) > 0);

		PickerOverridePlatformIsActive = OneClickPickerIsActive;
		if(PickerOverridePlatformIsActive){
			if(EnablePickerOverride){
				NCGUI.bUsePickerFrame = true;
			}
		}
		
		
		PersistentScriptInitialized = true;
		
		me = this;
    }
    
    /// <summary>
    /// Returns false until an instance exists, and otherwise returns the inverse of that instance's
    /// DeactivateGamePad.
    /// </summary>
    public static bool GamePadActivated(){
        if((bool) me){
            return !me.DeactivateGamePad;
        }
        return false;
    }
    
    /// <summary>
    /// Returns the long side divided by the short side, so the result is at least 1, for example
    /// 1.78 for 1920x1080. The first nonzero screen size read is cached in the statics and reused
    /// by later calls.
    /// </summary>
    public static float GetAspectRatio(){

        if(screenWidth < 0.1f){
            screenWidth = Screen.width;
        }
        
        if(screenHeight < 0.1f){
            screenHeight = Screen.height;
        }
        if(screenWidth > screenHeight){
            return (screenWidth * 10) / (screenHeight * 10);
        }else{
            return (screenHeight * 10) / (screenWidth * 10);
        }
    }


    /// <summary>
    /// Resolves in this order: the cached two-letter field, then the stored "systemLanguage"
    /// preference, then the device language. A code found this way is kept in the field but not
    /// written back to the preference.
    /// </summary>
    public string GetTheSystemLanguage(){
        if(string.IsNullOrEmpty(theSystemLanguage) || theSystemLanguage.Length != 2){
            theSystemLanguage = PlayerPrefs.GetString("systemLanguage", string.Empty);
            if(string.IsNullOrEmpty(theSystemLanguage) || theSystemLanguage.Length != 2){
                // determine System language
                string lang = Application.systemLanguage.ToString();
                // Only five device languages are mapped; every other language becomes "EN".
                if(lang.Equals("English")){
                    theSystemLanguage = "EN";
                }else if(lang.Equals("German")){
                    theSystemLanguage = "DE";
                }else if(lang.Equals("French")){
                    theSystemLanguage = "FR";
                }else if(lang.Equals("Spanish")){
                    theSystemLanguage = "ES";
                }else if(lang.Equals("Italian")){
                    theSystemLanguage = "IT";
                }else{
                    theSystemLanguage = "EN";
                }
            }


        }

        return theSystemLanguage;
    }
    
    /// <summary>
    /// Unlike GetTheSystemLanguage, this reads the stored preference on every call and ignores the
    /// theSystemLanguage field.
    /// </summary>
    public static string GetStaticSystemLanguage(){
        string lang = string.Empty;
        string lcs = PlayerPrefs.GetString("systemLanguage", string.Empty);
		if(string.IsNullOrEmpty(lcs) || lcs.Length != 2){
            // determine System language
            string sysLang = Application.systemLanguage.ToString();
            if(sysLang.Equals("English")){
                lang = "EN";
            }else if(sysLang.Equals("German")){
                lang = "DE";
            }else if(sysLang.Equals("French")){
                lang = "FR";
            }else if(sysLang.Equals("Spanish")){
                lang = "ES";
            }else if(sysLang.Equals("Italian")){
                lang = "IT";
            }else{
                lang = "EN";
            }

        }else{
            lang = lcs;
        }

        return lang;
    }

    /// <summary>
    /// An empty argument resets the field to the device language and reloads, leaving the stored
    /// preference untouched. Otherwise the trimmed code must have exactly two characters, and other
    /// values are ignored. The argument must not be null.
    /// </summary>
    public void SetTheSystemLanguage(string lang){
        if(lang.Equals(string.Empty)){
        	// reset
            // determine System language
            string sysLang = Application.systemLanguage.ToString();
            if(sysLang.Equals("English")){
                theSystemLanguage = "EN";
            }else if(sysLang.Equals("German")){
                theSystemLanguage = "DE";
            }else if(sysLang.Equals("French")){
                theSystemLanguage = "FR";
            }else if(sysLang.Equals("Spanish")){
                theSystemLanguage = "ES";
            }else if(sysLang.Equals("Italian")){
                theSystemLanguage = "IT";
            }else{
                theSystemLanguage = "EN";
            }
            
            FileLoader fil = this.gameObject.GetComponent<FileLoader>();
            fil.ReloadItAll();
            
            return;
        }

        if(lang.Trim().Length != 2){
            return;    
        }
		theSystemLanguage = lang;
        // The preference gets the trimmed code while the field keeps the argument as passed.
        PlayerPrefs.SetString("systemLanguage", lang.Trim());
        // ReloadItAll runs after both the field and the preference hold the new code, so the
        // reload sees the new language.
        FileLoader fl = this.gameObject.GetComponent<FileLoader>();
		fl.ReloadItAll();
    }
    
    /// <summary>
    /// Falls back to the stored "audioLanguage" string and then to the system language when the
    /// field is not a two-letter code.
    /// </summary>
    public string GetTheAudioLanguage(){
        if(theAudioLanguage == null || theAudioLanguage.Length != 2){
            theAudioLanguage = GetSettingsString("audioLanguage");
            if(theAudioLanguage.Equals(string.Empty)){
                theAudioLanguage = GetTheSystemLanguage();
            }
        }

        return theAudioLanguage;
    }
    
    /// <summary>
    /// Reads the "audioLanguage" preference directly and uses GetStaticSystemLanguage when it is
    /// missing or not two characters long.
    /// </summary>
    public static string GetStaticAudioLanguage(){
		string lcs = PlayerPrefs.GetString("audioLanguage", string.Empty);
		if(string.IsNullOrEmpty(lcs) || lcs.Length != 2){
            lcs = GetStaticSystemLanguage();
        }

        return lcs;
    }

    /// <summary>
    /// An empty argument resets the field from the device language; otherwise, as with
    /// SetTheSystemLanguage, only a trimmed two-letter code is stored. In both cases the
    /// EffectsPlayer's language is updated.
    /// </summary>
    public void SetTheAudioLanguage(string lang){
        if(lang.Equals(string.Empty)){
        	// reset
            // determine System language
            string sysLang = Application.systemLanguage.ToString();
            if(sysLang.Equals("English")){
                theAudioLanguage = "EN";
            }else if(sysLang.Equals("German")){
                theAudioLanguage = "DE";
            }else if(sysLang.Equals("French")){
                theAudioLanguage = "FR";
            }else if(sysLang.Equals("Spanish")){
                theAudioLanguage = "ES";
            }else if(sysLang.Equals("Italian")){
                theAudioLanguage = "IT";
            }
            
            EffectsPlayer ep = this.gameObject.GetComponent<EffectsPlayer>();
            ep.language = theAudioLanguage;
            return;
        }

        if(lang.Trim().Length != 2){
            return;    
        }
		theAudioLanguage = lang;
        PlayerPrefs.SetString("audioLanguage", lang.Trim());
        EffectsPlayer ep2 = this.gameObject.GetComponent<EffectsPlayer>();
		ep2.language = lang; // reload audio source	
    }
    
    public bool GetEnablePortrait() {
        return EnablePortrait;
    }
        
    public void SetSplashSeenAlready() {
        SplashSeenAlready = true;
    }
    
    public bool GetSplashSeenAlready() {
        return SplashSeenAlready;
    }
    
    public void SetLoudnessMusic(float loud){
        // Stored as tenths and truncated. For example, 0.75 becomes (int)7.5, which is 7, and
        // reads back as 0.7; the default of 10 reads as 1.0.
        PlayerPrefs.SetInt("loudnessMusic", (int)(loud * 10));
    }
    
    public float GetLoudnessMusic(){
        return PlayerPrefs.GetInt("loudnessMusic", 10) / 10.0f;
    }

    public void SetLoudnessEffects(float loud){
        PlayerPrefs.SetInt("loudnessEffects", (int)(loud * 10));
    }
    
    public float GetLoudnessEffects(){
        return PlayerPrefs.GetInt("loudnessEffects", 10) / 10.0f;
    }

    public bool GetMobileDevice() {
        return mobileDevice;
    }
    
    public bool GetiOS() {
        return iOS;
    }
    
    public bool GetAndroid() {
        return android;
    }

    internal static bool isBannerReady(int BannerIndex){
		return false;

    }

    internal static Texture2D GetBannerTexture(int BannerIndex){

    return null;
    }

    internal static void FollowBanner(int BannerIndex){
    }

    internal static void GoToNewsPage(){

    }

	internal static void GoToTwitter()
	{

	}

	internal static void GoToFacebook()
	{

	}

    internal static void GoToStorePage(){

    }
    
    // NEWS COUNTER
    public static void SetPreviousNewsCounter(int c){
        // The previous and current news counters are separate keys that both default to 0.
        PlayerPrefs.SetInt("PreviousNewsCounter", c);
    }
    
    public static int GetPreviousNewsCounter(){
        return PlayerPrefs.GetInt("PreviousNewsCounter", 0);
    }
    
    public static void SetCurrentNewsCounter(int c){
        PlayerPrefs.SetInt("CurrentNewsCounter", c);
    }
    
    public static int GetCurrentNewsCounter(){
        return PlayerPrefs.GetInt("CurrentNewsCounter", 0);
    }
    
    internal static bool AlreadyExists(){
        // Turns true once any instance's Start has run, and stays true even if that instance is
        // later destroyed.
        if(lastPersistantScript != null){
        	return true;
        
        }
        return false;
    }

    /// <summary>
    /// Lazily filled cache of the strings "0" through "99"; IntToString builds it on its first call
    /// with a value below 100.
    /// </summary>
    private static string[] nos = new string[100];
    private static bool nosInitialized = false;
    
    public static string IntToString(int no){
        // improving cpu use (no runtime transformation of numbers but calling cached values)
        if(no > 99){
            // Values above 99 are formatted on every call, and only 0 through 99 come from the
            // cache.
            return no.ToString();
        }else{
            
            if(!nosInitialized){
                
                for(int i = 0; i < 100; i++){
                    nos[i] = i.ToString();
                }
                nosInitialized = true;
            }
            
            return nos[no];
        }
    }
    
    // PLATFORM SPECIFICS
    
    public bool GetBlinkNews(){
        // A missing key defaults to 1, so news blinking is on until SetBlinkNews(false) is called.
        return (PlayerPrefs.GetInt("blinkNews", 1) != 0);
    }
    
    public void SetBlinkNews(bool blink){
        if(blink){
            PlayerPrefs.SetInt("blinkNews", 1);
        }else{
            PlayerPrefs.SetInt("blinkNews", 0);
        }
    }

	public void SetRatingDone(){
		PlayerPrefs.SetInt("ratingDone", 1);
	}
	
	public bool GetRatingDone(){
		if(PlayerPrefs.GetInt("ratingDone", 0) == 0){
			return false;
		}else{
			return true;	
		}
	}    
	

	
	
	
	
    
    public void SetBestPreviousScore(int score){
        NCPlayerPrefs.SetInt("BestPreviousScore", score);
    }
    
    public int GetBestPreviousScore(){
        // A missing key gives 1 as the best previous score.
        return PlayerPrefs.GetInt("BestPreviousScore", 1);
    }

    public bool IsGameCenterActivated(){
        return (PlayerPrefs.GetInt("gcActivated", 1) != 0);
    }
    
    public void SetGameCenterActive(bool gc){
        if(gc){
            PlayerPrefs.SetInt("gcActivated", 1);
        }else{
            PlayerPrefs.SetInt("gcActivated", 0);
        }
    }
    
    /// <summary>
    /// Read-increment-write on one key; the count reaches disk only at the next PlayerPrefs.Save.
    /// </summary>
    public void AddToNoOfGames(){
    	int cur = PlayerPrefs.GetInt("noOfGames", 0);
    	cur++;
        PlayerPrefs.SetInt("noOfGames", cur);
    }
    
    public int GetNoOfGames(){
    	return PlayerPrefs.GetInt("noOfGames", 0);
    }
        
    public void AddToNoOfWins(){
    	int cur = PlayerPrefs.GetInt("noOfWins", 0);
    	cur++;
        PlayerPrefs.SetInt("noOfWins", cur);
    }
    
    public int GetNoOfWins(){
    	return PlayerPrefs.GetInt("noOfWins", 0);
    }   
    
    // on quit game, this is set to negative
    public bool IsFirstGame(){
        // Returns true once and clears the flag in the same call, so it must be called only where
        // the first-game branch is meant to run; SetFirstGame re-arms it.
        if(PlayerPrefs.GetInt("firstGame", 1) != 0){
            PlayerPrefs.SetInt("firstGame", 0);
            return true;
        }else{
            return false;
        }
    }
    
    public void SetFirstGame(){
        PlayerPrefs.SetInt("firstGame", 1);
    }
    
    public int GetQualityLevel(){
        return PlayerPrefs.GetInt("qualityLevel", 4);
    }
    
    public int GetTutorial(){
        return PlayerPrefs.GetInt("tutorialLevel", 1);
    }
    
    public void SetTutorial(int tut){
        PlayerPrefs.SetInt("tutorialLevel", tut);
    }
    
    public void SetQualityLevel(int q){
        PlayerPrefs.SetInt("qualityLevel", q);
    }
    
    public void SetLastDifficultyLevel(int diff){
        PlayerPrefs.SetInt("difficulty", diff);
    }
    
    public int GetLastDifficultyLevel(){
        return PlayerPrefs.GetInt("difficulty", 2);
    }
    
    public bool FirstStartOfApp(){
        // Returns true only on the first call ever on this device, because the same call stores
        // the marker.
        if(PlayerPrefs.GetInt("StartedSeveralTimesBefore", 0) == 0){
        	PlayerPrefs.SetInt("StartedSeveralTimesBefore", 1);
        	return true;
        }else{
        	return false;
        }
    }
    
    public void SetLastGameWasQuickGame(bool quick){
        if(quick){
            PlayerPrefs.SetInt("lastGameWasQuickGame", 1);
        }else{
            PlayerPrefs.SetInt("lastGameWasQuickGame", 0);
        }
    }
    
    public bool GetLastGameWasQuickGame(){
        // A missing key defaults to 1, so the first game counts as quick.
        if(PlayerPrefs.GetInt("lastGameWasQuickGame", 1) != 0){
            return true;
        }else{
            return false;
        }
    }

   

    /// <summary>
    /// Items are stored as one semicolon-joined string under "InInventory"; an item already present
    /// is not added again. The name is trimmed before the check, so " key " and "key" are the same
    /// item.
    /// </summary>
    public void AddToInventory(string toSet){
    
        toSet = toSet.Trim();
        if(!IsInInventory(toSet)){
        
	        string current = NCPlayerPrefs.GetString("InInventory", string.Empty);
	        string total = string.Empty;
	        
	        if(string.IsNullOrEmpty(current)){
	            total = toSet;
	        }else{
	            total = current + ";" + toSet;    
	        }
		    
		    NCPlayerPrefs.SetString("InInventory", total);
	    }

    }
    
    public bool IsInInventory(string toCheck){
        // Items are compared whole, so "key" does not count as present when only "keyring" is
        // stored.
        List<string> items = GetInventoryAsList();
        // GetInventoryAsList returns null for an empty inventory, which counts as not present.
        // Contains compares case-sensitively.
        if(items == null || !items.Contains(toCheck)){
            return false;
        }
        return true;       
    }
    
    public void RemoveFromInventory(string itemName){
        // The early check is case-sensitive, so itemName must match a stored entry exactly; the
        // filter below then also drops entries that differ only in case.
        if(!IsInInventory(itemName)){
            return;
        }else{
			
			List<string> invList = GetInventoryAsList();
			List<string> newList = new List<string>();
			
			if(invList == null){
				return;
			}
			if(invList.Count == 0){
				return;
			}
			
			foreach(string item in invList){
				// Removal matches the whole name, ignoring case, so removing "key" keeps
				// entries such as "keyring".
				if(!string.Equals(item, itemName, StringComparison.InvariantCultureIgnoreCase)){
					newList.Add(item);
				}
			}

            SetListAsInventory(newList);
		    
		    
		    // clean active inventory when need be
		    if(activeInventory.Equals(itemName)){
		    	// The active item is cleared only when its name matches itemName exactly,
		    	// including case.
		    	SetActiveInventory(string.Empty);
		    }   
		}
    }
    
    /// <summary>
    /// Joins trimmed names with ";" and no trailing separator. For example, ["a", " b", "c"] gives
    /// "a;b;c", and an empty list stores an empty string.
    /// </summary>
    public void SetListAsInventory(List<string> toSet){
        string total = string.Empty;
        
        int c = 1;
        int len = toSet.Count;
        for(int i = 0; i < len; i++){
        	string str = toSet[i];
            total = total + str.Trim();
            if(c < len){
                total = total + ";";
            }
            c++;
        }        
        NCPlayerPrefs.SetString("InInventory", total);
    }
    
    /// <summary>
    /// Returns null, not an empty list, when nothing is stored, so callers must check for null.
    /// Names are trimmed and empty segments are skipped.
    /// </summary>
    public List<string> GetInventoryAsList(){
        string invent = NCPlayerPrefs.GetString("InInventory", string.Empty);
		if(string.IsNullOrEmpty(invent)){
		    return null;
		}
		
		List<string> dd = new List<string>();

	    if(invent.IndexOf(';') > -1){
			string[] words = invent.Split(delimiterCharsForStrings);
		    if(words.Length > 0){
    			foreach(string word in words){
		    		string str = word.Trim();
		    		if(!string.IsNullOrEmpty(str)){
		    			dd.Add(str);
		    		}
		    	}
		    }

		}else{
		    // With no separator the whole string is one item and is not trimmed here;
		    // AddToInventory has already trimmed it.
		    dd.Add(invent);
		}
		

        return dd;
    }
    
    
    // INVENTORTY ITEMS
    public bool IsDialogueAdress(string toDetermine){
	    
	    // Looks only at the first dot. "7" and "Shop.7" count as dialogue addresses, while
	    // "Shop.", "a.b.7" and "Shop" do not.
	    int dotCount = toDetermine.IndexOf('.');
	    if(dotCount > -1){

	        if(dotCount + 1 < toDetermine.Length){
	            string withoutFirst = toDetermine.Substring(dotCount + 1, toDetermine.Length - (dotCount + 1));
	            return IsNumber(withoutFirst); 
	        }else{
	            return false;
	        }
	        

	    }else{
	        return IsNumber(toDetermine);
	    }
    }

    public bool IsNumber(string toDetermine)
    {
        int result;
        // int.TryParse also accepts a leading sign, so "-3" and "Shop.-3" count as numbers.
        return int.TryParse(toDetermine, out result);
    }
    
    /// <summary>
    /// Stores the name, updates the static cache and marks it as set, so GetActiveInventory no
    /// longer reads storage.
    /// </summary>
    public void SetActiveInventory(string inv){
        NCPlayerPrefs.SetString("ActiveInventory", inv);
        activeInventory = inv;
        activeInventorySet = true;
    }
    
    /// <summary>
    /// The first call marks the value as set and caches a value loaded from NCPlayerPrefs in
    /// activeInventory, which later calls return.
    /// </summary>
    public string GetActiveInventory(){
        if(activeInventorySet){
            return activeInventory;
        }
        
        activeInventorySet = true;
        
        if(!activeInventory.Equals(string.Empty)){
            return activeInventory;
        }else{
            // Reached only on the first call when no value was cached; an empty string means no
            // active item.
            activeInventory = NCPlayerPrefs.GetString("ActiveInventory", string.Empty);
            return activeInventory;
        }
    }
     
    	
}
