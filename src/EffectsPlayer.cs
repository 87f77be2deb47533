/*
 * Plays speech, character and effect sounds from a component that survives scene loads. Speech
 * clips load from Resources under a language folder and are cached in static fields that every
 * instance shares. A repeated name replays without reloading, a new name unloads the previous
 * clip, and the last name that failed to load is skipped. Sounds for the Spry character go to a
 * separate source with its own per-instance cache. Effects load from an AudioEffects folder
 * without caching, and footsteps pick one of six inspector clips at random. Start and
 * OnLevelWasLoaded look up the speech source by object name; while it is missing, speech falls
 * back to this object's own AudioSource.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class EffectsPlayer : MonoBehaviour
{
    /// <summary>
    /// AudioSource on this GameObject. It is the default target for effects and loops, and the
    /// fallback for speech when no speech source is found.
    /// </summary>
    private AudioSource theSource;
    /// <summary>
    /// Source that plays Spry clips. PlaySprySound and LoadSpryClip look it up again while it is
    /// null.
    /// </summary>
    private AudioSource SprySource;
    /// <summary>
    /// Source of the scene object named SpeechSoundPlayer, found again after every level load.
    /// Speech plays here in preference to theSource.
    /// </summary>
    private AudioSource SpeechSource;

    /// <summary>
    /// Static, so the cached speech clip and its name are shared by all instances and survive scene
    /// changes. LoadClip, PlayTheSound, the StopAudio overloads and ResetForLanguageChange all
    /// write them.
    /// </summary>
    private static AudioClip theClipInFocus;
    private static String nameOfTheClipInFocus;

    /// <summary>
    /// Per-instance cache for the last Spry clip, kept apart from the speech cache so the two do
    /// not evict each other.
    /// </summary>
    private AudioClip theSpryClipInFocus;
    private String nameOfTheSpryClipInFocus;

    /// <summary>
    /// Name of the last speech clip that failed to load; PlayTheSound returns early on it. Only one
    /// name is remembered, so a new failure replaces the old one.
    /// </summary>
    private String notASound = String.Empty;
    private String notASprySound = String.Empty;

    /// <summary>
    /// Six inspector clips per surface; DoSoundEffect picks one at random for each step.
    /// </summary>
    public AudioClip stepSound1;
    public AudioClip stepSound2;
    public AudioClip stepSound3;
    public AudioClip stepSound4;
    public AudioClip stepSound5;
    public AudioClip stepSound6;

    public AudioClip stepOnSandSound1;
    public AudioClip stepOnSandSound2;
    public AudioClip stepOnSandSound3;
    public AudioClip stepOnSandSound4;
    public AudioClip stepOnSandSound5;
    public AudioClip stepOnSandSound6;

    public AudioClip stepOnIceSound1;
    public AudioClip stepOnIceSound2;
    public AudioClip stepOnIceSound3;
    public AudioClip stepOnIceSound4;
    public AudioClip stepOnIceSound5;
    public AudioClip stepOnIceSound6;

    /// <summary>
    /// Played and measured directly under the name takeObjectPlopSound instead of being loaded from
    /// Resources.
    /// </summary>
    public AudioClip takeObjectPlopSound;

    public String language = "EN";  //can also be "ZZ"=zero sound (no speech), changed with result from profil.txt

	private FunctionCalls theCalls;

    
    /// <summary>
    /// Accepts only a code that is two characters long after trimming: " DE " becomes "DE", while
    /// "ENG" leaves the current language. Case is kept, and LoadClip matches only upper-case codes,
    /// so "de" falls through to the default Audio/ folder.
    /// </summary>
    public void SetLanguage(String lang)
    {
        if (!lang.Equals(String.Empty))
        {
            if (lang.Trim().Length == 2)
                language = lang.Trim();
        }
    }

    //For debugging speech volume at sprachm√ºll edit room. When switching from DE, ES, FR or IT back/to EN, the clip of the previous language will still stay enumerated. 
    public static void ResetForLanguageChange()
    {
        // Clearing the static cache makes the next request load the clip from the new language
        // folder instead of replaying the cached clip of the same name.
        nameOfTheClipInFocus = String.Empty;
        theClipInFocus = null;
    }


    // Use this for initialization
    void Start()
    {
        // The speech source lives on a separate scene object; when that object is absent, speech
        // falls back to this object's source.
        GameObject speechSoundPlayer = GameObject.Find("SpeechSoundPlayer");
        if (speechSoundPlayer)
        {
            if (speechSoundPlayer)
            {
                AudioSource speechSource = speechSoundPlayer.GetComponent<AudioSource>();
                if (speechSource)
                {
                    this.SpeechSource = speechSource;
                }
            }
        }
        else
        {
            SpeechSource = theSource;
        }

        theSource = (AudioSource)GetComponent("AudioSource");
        GameObject soundePlayer = this.gameObject;
        if (soundePlayer)
        {
            PersistentScript perScrpt = soundePlayer.GetComponent<PersistentScript>();
            if (perScrpt)
            {
                // The language comes from PersistentScript on this same object and overrides the
                // inspector value.
                language = perScrpt.GetTheAudioLanguage();
            }
            // Kept for name lookups; the methods that take a source name fetch it again while it
            // is null.
            this.theCalls = soundePlayer.GetComponent<FunctionCalls>();
        }


        // The Spry source is looked up at start only in level 14. The object named Spry is tried
        // first, then EssenceOfSpry when Spry is absent or has no AudioSource.
        if (PersistentScript.GetLoadedLevel() == 14)
        {
            //Spry
            GameObject spryObj;
            spryObj = GameObject.Find("Spry");
            if (spryObj)
            {
                SprySource = (AudioSource)spryObj.GetComponent<AudioSource>();
            }
            if (!spryObj || !SprySource)
            {
                spryObj = GameObject.Find("EssenceOfSpry");
                if (spryObj)
                {
                    SprySource = (AudioSource)spryObj.GetComponent<AudioSource>();
                }
            }
        }

    }

    void Awake()
    {
        DontDestroyOnLoad(transform.gameObject);  //To check if the persistent object is really "persistent" (destroyed or not) when loadpad is clicked etc.
    }


    /// <summary>
    /// Unity calls this after each new scene loads. The previous scene's speech object is gone by
    /// then, so the speech source is looked up again.
    /// </summary>
    void OnLevelWasLoaded()
    {
        GameObject speechSoundPlayer = GameObject.Find("SpeechSoundPlayer");
        if (speechSoundPlayer)
        {
            if (speechSoundPlayer)
            {
                AudioSource speechSource = speechSoundPlayer.GetComponent<AudioSource>();
                if (speechSource)
                {
                    this.SpeechSource = speechSource;
                }
            }
        }
        else
        {
            SpeechSource = theSource;
        }

    }
    

    public void SetLoudnessEffects(int le)
    {

    }

    /// <summary>
    /// Values within 0.01 of zero are ignored, so 0 or 0.005 leave the pitch alone, while 0.5 is
    /// applied to both the effect and speech sources. theSource is fetched here in case this runs
    /// before Start.
    /// </summary>
    public void SetPitchEffects(float pi)
    {
        if (Mathf.Abs(pi) > 0.01f)
        {
            if (theSource == null)
            {
                theSource = (AudioSource)GetComponent("AudioSource");
            }

            theSource.pitch = pi;
            if (SpeechSource != null)
            {
                SpeechSource.pitch = pi;
            }
        }
    }


    /// <summary>
    /// Routes by flag: true goes to the Spry source and its cache, false goes to the speech path
    /// with no named source.
    /// </summary>
    public void PlaySound(String soundName, bool sprySound)
    {
        if (sprySound)
        {
            PlaySprySound(soundName);
        }
        else
        {
            PlayTheSound(soundName);
        }

    }


    public void PlaySound(String soundName, String sourceName)
    {
        PlayTheSound(soundName, sourceName);
    }
    
    //This function is needed to change the sound name in Shocks.xml, easier as springing for a new audio file for each language.
    public void PlaySoundWithAltID(String soundName, String altID)
    {
        // Tries soundName first, then altID. A successful LoadClip leaves the clip in the static
        // cache, so the PlaySound that follows replays it without a second load. Example: "a" is
        // missing and "b" exists, so LoadClip("a") returns null and records "a", LoadClip("b")
        // caches b, and PlaySound("b") hits the cache. When neither loads, nothing plays.
        if (soundName.Equals(altID))
        {
            PlaySound(soundName);
        }
        else  //soundName and altID are not equal, check which one exists in the resources (check for zero length doesn't work)
        {
            AudioClip theClip = LoadClip(soundName);
            if (theClip != null)
            {
                PlaySound(soundName);
            }
            else
            {
                theClip = LoadClip(altID);
                if (theClip != null)
                {
                    PlaySound(altID);
                }
            }
        }
    }

    public void PlaySprySound(String soundName)
    {
        // Chooses the Spry source by level. Level 14 searches only while the source is null.
        // Levels 20 and 16 take the source from the object named Conchita on every call, replacing
        // any earlier one.
        if (PersistentScript.GetLoadedLevel() == 14 && SprySource == null)   //check again, maybe it was available at the level start
        {
            //Spry
            GameObject spryObj;
            spryObj = GameObject.Find("Spry");
            if (spryObj)
            {
                SprySource = (AudioSource)spryObj.GetComponent<AudioSource>();
            }
            if (!spryObj || !SprySource)
            {
                spryObj = GameObject.Find("EssenceOfSpry");
                if (spryObj)
                {
                    SprySource = (AudioSource)spryObj.GetComponent<AudioSource>();
                }
            }
        }
        else if (PersistentScript.GetLoadedLevel() == 20)
        {
            GameObject conchita;
            conchita = GameObject.Find("Conchita");
            if (conchita)
            {
                SprySource = (AudioSource)conchita.GetComponent<AudioSource>();
            }
        }
        else if (PersistentScript.GetLoadedLevel() == 16)
        {
            GameObject conchita;
            conchita = GameObject.Find("Conchita");
            if (conchita)
            {
                SprySource = (AudioSource)conchita.GetComponent<AudioSource>();
            }
        }

        // Skips empty names and the last name LoadSpryClip failed on. A name equal to the cached
        // Spry clip's name replays that clip; any other name is loaded and cached before playing.
        if (!String.IsNullOrEmpty(soundName) && !notASprySound.Equals(soundName))
        {
            if (theSpryClipInFocus != null && nameOfTheSpryClipInFocus != null && soundName.Equals(nameOfTheSpryClipInFocus))
            {
                SprySource.PlayOneShot(theSpryClipInFocus);
            }
            else
            {
                AudioClip theClip = LoadSpryClip(soundName);
                if (theClip != null)
                {
                    theSpryClipInFocus = theClip;
                    nameOfTheSpryClipInFocus = soundName;
                    SprySource.PlayOneShot(theSpryClipInFocus);
                }
            }
        }

    }


    public void PlayTheSound(String soundName, String sourceName)
    {
        if (String.IsNullOrEmpty(soundName))
        {
            return;
        }

        // Returning early on the last failed name avoids searching Resources for a missing clip on
        // every call.
        if (soundName.Equals(notASound))
        {
            return;
        }

        // Starts from the speech source when there is one, else theSource. A non-empty sourceName
        // overrides it with the AudioSource of the object FunctionCalls finds by that name. If
        // that object is missing or has no AudioSource, playback falls back to theSource, not to
        // the speech source.
        AudioSource theSrc = null;

        if (SpeechSource != null)
        {
            theSrc = SpeechSource;
        }
        else
        {
            theSrc = theSource;
        }

        if (!sourceName.Equals(String.Empty))
        {
            if (theCalls == null)
            {
                theCalls = this.gameObject.GetComponent<FunctionCalls>();
            }
            if (theCalls)
            {
                GameObject theObj = theCalls.GameObjectFind(sourceName);
                if (theObj)
                {
                    theSrc = (AudioSource)theObj.GetComponent<AudioSource>();
                }

                if (theSrc == null)
                {
                    theSrc = theSource;
                }
            }
        }


        // Cache hit when the name matches the static clip in focus. PlayOneShot lets the clip
        // overlap whatever the source is already playing.
        if (theClipInFocus != null && nameOfTheClipInFocus != null && soundName.Equals(nameOfTheClipInFocus))
        {
            theSrc.PlayOneShot(theClipInFocus);
        }
        else
        {
            AudioClip theClip = LoadClip(soundName);
            if (theClip != null)
            {
                theClipInFocus = theClip;
                nameOfTheClipInFocus = soundName;
                theSrc.PlayOneShot(theClipInFocus);
            }
        }
    }


    public void PlayTheSound(String soundName)
    {
        PlayTheSound(soundName, string.Empty);
    }

    public void PlaySound(String soundName)
    {
        PlaySound(soundName, false);
    }

    /// <summary>
    /// Stops the speech source if one exists, otherwise theSource, but only when theSource is set.
    /// Clearing the static cache means the next play of any name loads its clip again.
    /// </summary>
    public void StopAudio()
    {
        if (theSource != null)
        {
            if (SpeechSource != null)
            {
                SpeechSource.Stop();
            }
            else
            {
                theSource.Stop();
            }
            theClipInFocus = null;
            nameOfTheClipInFocus = String.Empty;
        }
    }

    /// <summary>
    /// Stops the given source and clears the speech cache; a null source changes nothing.
    /// </summary>
    public void StopAudio(AudioSource source)
    {
        if (source != null)
        {
            source.Stop();
            theClipInFocus = null;
            nameOfTheClipInFocus = String.Empty;
        }
    }

    /// <summary>
    /// Resolves the source like PlayTheSound but starts from theSource, not the speech source. The
    /// cache is cleared only when some source was stopped.
    /// </summary>
    public void StopAudio(String sourceName)
    {
        AudioSource theSrc = theSource;

            if (!sourceName.Equals(String.Empty))
            {
                if (theCalls == null)
                {
                    theCalls = this.gameObject.GetComponent<FunctionCalls>();
                }
                if (theCalls)
                {
                    GameObject theObj = theCalls.GameObjectFind(sourceName);
                    if (theObj)
                    {
                        theSrc = (AudioSource)theObj.GetComponent<AudioSource>();
                    }

                    if (theSrc == null)
                    {
                        theSrc = theSource;
                    }
                }
            }
        if (theSrc != null)
        {
            theSrc.Stop();
            theClipInFocus = null;
            nameOfTheClipInFocus = String.Empty;
        }
    }

    /// <summary>
    /// Clears only the Spry cache; the speech cache is left untouched.
    /// </summary>
    public void StopSpryAudio()
    {
        if (SprySource != null)
        {
            SprySource.Stop();
            theSpryClipInFocus = null;
            nameOfTheSpryClipInFocus = String.Empty;
        }
    }

    /// <summary>
    /// Builds the path from the language folder: language "FR" and name "x" load the Resources path
    /// Audio/FR/x. EnableEnglishVoiceOver forces Audio/ for every language. Language ZZ returns
    /// null at once without recording a failure.
    /// </summary>
    private AudioClip LoadClip(String soundName)
    {
        if (String.IsNullOrEmpty(soundName))
            return null;

        String pathStem;

        if (PersistentScript.EnableEnglishVoiceOver)
        {
            pathStem = "Audio/";
        }
        else
        {
            switch (language)
            {
                case "DE":
                    pathStem = "Audio/DE/";
                    break;
                case "ES":
                    pathStem = "Audio/ES/";
                    break;
                case "FR":
                    pathStem = "Audio/FR/";
                    break;
                case "IT":
                    pathStem = "Audio/IT/";
                    break;
                case "ZZ":
                    return null;
                default:
                    pathStem = "Audio/";
                    break;
            }
        }

        // On success, the previously cached clip is unloaded if its name differs, and the new clip
        // becomes the static cache. The fields therefore hold one speech clip at a time.
        AudioClip theLoadedClip = (AudioClip)Resources.Load(pathStem + soundName);
        if (theLoadedClip != null)
        {
            if (theClipInFocus != null && nameOfTheClipInFocus != null && !(nameOfTheClipInFocus.Equals(soundName)))
            {
                Resources.UnloadAsset(theClipInFocus);  //Release memory from unused sound files
            }
            theClipInFocus = theLoadedClip;
            nameOfTheClipInFocus = soundName;
            return theLoadedClip;
        }

        // Remembering the failed name lets PlayTheSound skip it next time.
        notASound = soundName;
        return null;
    }

    private AudioClip LoadSpryClip(String soundName)
    {

        // Only the object named Spry is searched here, without PlaySprySound's EssenceOfSpry or
        // Conchita alternatives.
        if (SprySource == null)   //check again, maybe it was available at the level start
        {
            GameObject spryObj;
            spryObj = GameObject.Find("Spry");
            if (spryObj)
            {
                SprySource = (AudioSource)spryObj.GetComponent<AudioSource>();
            }
        }

        // With no Spry source, nothing loads and no failure is recorded.
        if (SprySource && !String.IsNullOrEmpty(soundName))
        {
            AudioClip theLoadedClip = null;
            if (language.Equals("DE") && soundName.Contains("verse"))  //special German verses with different melody & music
            {
                theLoadedClip = (AudioClip)Resources.Load("Spry/DE/" + soundName);
            }
            if (theLoadedClip == null)  //when no German verses were loaded above, or when not in German, load standard verse file
            {
                theLoadedClip = (AudioClip)Resources.Load("Spry/" + soundName);
            }

            if (theLoadedClip != null)
            {
                theSpryClipInFocus = theLoadedClip;
                nameOfTheSpryClipInFocus = soundName;
                return theLoadedClip;
            }
			
            // Only the last failed Spry name is kept; PlaySprySound checks it.
            this.notASprySound = soundName;
        }
        
        return null;
    }


    /// <summary>
    /// Returns seconds. It returns 0 for an empty name, for language ZZ, or for a clip that cannot
    /// be found. A name matching the cached speech clip answers without loading, and so does one
    /// matching the cached Spry clip while a speech clip is cached.
    /// </summary>
    public float GetSoundLength(String soundName, bool sprySound, bool activate)
    {
        if (String.IsNullOrEmpty(soundName))
            return 0.0F;

        if (language.Equals("ZZ"))
        {
            return 0.0F;
        }

        if (theClipInFocus != null && nameOfTheClipInFocus != null && soundName != null)
        {
            if (soundName.Equals(nameOfTheClipInFocus))
            {
                return theClipInFocus.length;
            }

            if (soundName.Equals(nameOfTheSpryClipInFocus))
            {
                return theSpryClipInFocus.length;
            }
        }

        AudioClip theLoadedClip = null;
        // With activate or sprySound set, the clip loads through LoadClip or LoadSpryClip and
        // becomes the cached clip. Otherwise it loads straight from Resources only to read its
        // length, and the caches and failure names stay unchanged.
        if (activate || sprySound)
        {
            if (!sprySound)
            {
                theLoadedClip = LoadClip(soundName);
            }
            else
            {
                theLoadedClip = LoadSpryClip(soundName);
            }
        }
        else
        {
            String pathStem = null;

            // Same folder choice as LoadClip; ZZ needs no case because it returned earlier.
            if (PersistentScript.EnableEnglishVoiceOver)
            {
                pathStem = "Audio/";
            }
            else
            {
                switch (language)
                {
                    case "DE":
                        pathStem = "Audio/DE/";
                        break;
                    case "ES":
                        pathStem = "Audio/ES/";
                        break;
                    case "FR":
                        pathStem = "Audio/FR/";
                        break;
                    case "IT":
                        pathStem = "Audio/IT/";
                        break;
                    default:
                        pathStem = "Audio/";
                        break;
                }
            }

            theLoadedClip = (AudioClip)Resources.Load(pathStem + soundName);
        }
                
        if (theLoadedClip != null)
        {
            return theLoadedClip.length;
        }

        return 0.0F;
    }

    public float GetSoundLength(String soundName, bool sprySound)  //for use in (cross/temple) gateway fade (auto-) out
    {
        // Passing activate as true means measuring a clip also caches it for the next play.
        return GetSoundLength(soundName, sprySound, true);
    }

    public float GetSoundLength(String soundName)  //for use in (cross/temple) gateway fade (auto-) out
    {
        return GetSoundLength(soundName, false, true);
    }



    /// <summary>
    /// Looks up effects the same way DoSoundEffect plays them: the inspector plop clip by name,
    /// else AudioEffects/ in Resources. Returns 0 when the clip is absent.
    /// </summary>
    public float GetEffectsLength(String theName)
    {
        
            if (theName.Equals("takeObjectPlopSound"))
            {
                return takeObjectPlopSound.length;
            }

            AudioClip theLoadedClip = (AudioClip)Resources.Load("AudioEffects/" + theName);
            if (theLoadedClip != null)
            {
                return theLoadedClip.length;
            }

        return 0.0F;
    }


    //For Footstep sounds of PlayerController, differs from DoSoundeffect: only one source by instance of PlayerController is allowed, no PlayOneShot() used
    public void ActivateSoundLoop(String nameOfTheSource)
    {
        // Uses Play rather than PlayOneShot, so it restarts whatever clip is assigned to the
        // chosen source. The named object's AudioSource is used when that object is found and has
        // one, else theSource.
        AudioSource theSrc = theSource;

        if (!nameOfTheSource.Equals(String.Empty))
        {
            if (theCalls == null)
            {
                theCalls = this.gameObject.GetComponent<FunctionCalls>();
            }

            GameObject theObj = theCalls.GameObjectFind(nameOfTheSource);
            if (theObj)
            {
                theSrc = (AudioSource)theObj.GetComponent<AudioSource>();
                if (theSrc == null)
                {
                    theSrc = theSource;
                }
            }
        }
            theSrc.Play();
    }


    public void DeactivateSoundLoop(String nameOfTheSource)
    {
        // Stops the same source that ActivateSoundLoop would choose for this name.
        AudioSource theSrc = theSource;

        if (!nameOfTheSource.Equals(String.Empty))
        {
            if (theCalls == null)
            {
                theCalls = this.gameObject.GetComponent<FunctionCalls>();
                }

                GameObject theObj = theCalls.GameObjectFind(nameOfTheSource);
                if (theObj)
                {
                    theSrc = (AudioSource)theObj.GetComponent<AudioSource>();
                    if (theSrc == null)
                    {
                        theSrc = theSource;
                    }
                }
            }
        theSrc.Stop();
    }

    public void DoSoundEffect(String theName)
    {
        // An empty source name keeps the effect on theSource.
        DoSoundEffect(theName, String.Empty);
    }

    public void DoSoundEffect(String theName, String nameOfTheSource)
    {
        if (String.IsNullOrEmpty(theName))
            return;

        AudioSource theSrc = theSource;

        // A named object overrides theSource only when it is found and has an AudioSource.
        if (!nameOfTheSource.Equals(String.Empty))
        {
            if (theCalls == null)
            {
                theCalls = this.gameObject.GetComponent<FunctionCalls>();
            }

                GameObject theObj = theCalls.GameObjectFind(nameOfTheSource);
                if (theObj)
                {
                    theSrc = (AudioSource)theObj.GetComponent<AudioSource>();
                    if (theSrc == null)
                    {
                        theSrc = theSource;
                    }
                }
        }

        if (theSrc == null)
            return;

        // Any name containing step, in any case, is a footstep. A name of exactly four characters
        // means plain step. Otherwise the name must also contain onsand or onice, and other step
        // names play nothing. Example: StepOnIce has length 9 and contains onice, so an ice clip
        // plays.
        if (theName.IndexOf("step", StringComparison.OrdinalIgnoreCase) >= 0)
        {
            if (theName.Length == 4)
            {
                // Random.Range with int arguments excludes the upper bound, giving 1 to 6, one
                // value per clip.
                int stepper = UnityEngine.Random.Range(1, 7);
                if (stepper == 7)
                    stepper = 6;

                switch (stepper)
                {
                    case 1:
                        theSrc.PlayOneShot(stepSound1);
                        break;
                    case 2:
                        theSrc.PlayOneShot(stepSound2);
                        break;
                    case 3:
                        theSrc.PlayOneShot(stepSound3);
                        break;
                    case 4:
                        theSrc.PlayOneShot(stepSound4);
                        break;
                    case 5:
                        theSrc.PlayOneShot(stepSound5);
                        break;
                    case 6:
                        theSrc.PlayOneShot(stepSound6);
                        break;
                    default:
                        theSrc.PlayOneShot(stepSound1);
                        break;
                }
            }
            else if (theName.IndexOf("onsand", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                int stepper = UnityEngine.Random.Range(1, 7);
                if (stepper == 7)
                    stepper = 6;
                switch (stepper)
                {
                    case 1:
                        theSrc.PlayOneShot(stepOnSandSound1);
                        break;
                    case 2:
                        theSrc.PlayOneShot(stepOnSandSound2);
                        break;
                    case 3:
                        theSrc.PlayOneShot(stepOnSandSound3);
                        break;
                    case 4:
                        theSrc.PlayOneShot(stepOnSandSound4);
                        break;
                    case 5:
                        theSrc.PlayOneShot(stepOnSandSound5);
                        break;
                    case 6:
                        theSrc.PlayOneShot(stepOnSandSound6);
                        break;
                    default:
                        theSrc.PlayOneShot(stepOnSandSound1);
                        break;
                }

            }
            else if (theName.IndexOf("onice", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                int stepper = UnityEngine.Random.Range(1, 7);
                if (stepper == 7)
                    stepper = 6;
                switch (stepper)
                {
                    case 1:
                        theSrc.PlayOneShot(stepOnIceSound1);
                        break;
                    case 2:
                        theSrc.PlayOneShot(stepOnIceSound2);
                        break;
                    case 3:
                        theSrc.PlayOneShot(stepOnIceSound3);
                        break;
                    case 4:
                        theSrc.PlayOneShot(stepOnIceSound4);
                        break;
                    case 5:
                        theSrc.PlayOneShot(stepOnIceSound5);
                        break;
                    case 6:
                        theSrc.PlayOneShot(stepOnIceSound6);
                        break;
                    default:
                        theSrc.PlayOneShot(stepOnIceSound1);
                        break;
                }
            }
        }
        else
        {
            // Other names play the plop clip from the inspector, or a clip loaded from
            // AudioEffects/ on each call with no caching. A missing clip plays nothing.
            if (theName.Equals("takeObjectPlopSound"))
            {
                theSrc.PlayOneShot(takeObjectPlopSound);
            }
            else
            {
                AudioClip theLoadedClip = (AudioClip)Resources.Load("AudioEffects/" + theName);
                if (theLoadedClip != null)
                {
                    theSrc.PlayOneShot(theLoadedClip);
                }
            }
        }
    }
}
