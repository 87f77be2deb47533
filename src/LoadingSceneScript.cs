/*
 * Runs when the loading scene opens and decides where the player goes next: the HexEntry scene,
 * the intro sequence, or straight into the saved level. Awake reads the language-change flag and
 * records the attached AudioSource volume. Start then reads one-shot PlayerPrefs flags and applies
 * music, sound and quality settings through the PersistentScript on PersistentSettings before
 * picking that route. Static flags survive scene reloads, so ResetScene and the PlayerPrefs flags
 * steer later passes. StopMusic and StartMusic only arm a fade that Update advances each frame;
 * Update also handles cursor visibility and Escape-driven overlay closing until Loader sets
 * stopUpdate.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using UnityEngine.UI;

public class LoadingSceneScript : MonoBehaviour
{
    private GameObject settingsObject;
    private PersistentScript preferences;

    /// <summary>
    /// Static, so it persists across scene loads. Start clears it once the intro has started, and
    /// ResetScene or the goToStartMenu pref sets it back.
    /// </summary>
    private static bool notSeenStart = true; // this boolean flag indicates whether to show the Start Panel - true by default
    private static bool setResolution;

    /// <summary>
    /// Set once HexEntry has been loaded so later passes in the same run are not sent there again;
    /// being static, it only resets when the process restarts.
    /// </summary>
    private static bool seenHex;
    /// <summary>
    /// Set from the justFinishedGame pref in Start and never cleared in this class, so once set it
    /// keeps enabling music and blocks the HexEntry route for the rest of the run.
    /// </summary>
    private static bool justFinishedGame;

    private bool appCrashed;

    private bool stopMusic;
    private bool startMusic;
    /// <summary>
    /// startVol, targetVol and currentTime describe the running fade; currentTime rises from 0 to 1
    /// over about one second because Update adds Time.deltaTime each frame.
    /// </summary>
    private float startVol;
    private float targetVol;
    private float currentTime;
    private AudioSource ts;

    /// <summary>
    /// Captured in Awake from the AudioSource before it is disabled, so StartMusic fades up to the
    /// authored volume rather than to a partly faded one.
    /// </summary>
    private static float tsVolume;

    /// <summary>
    /// Passed to SequenceManager when the intro starts; it is false only on the pass right after a
    /// language change.
    /// </summary>
    private static bool doFade = false;
    /// <summary>
    /// Set by Loader to freeze Update once level loading begins; Awake and Start clear it for each
    /// new scene instance.
    /// </summary>
    private bool stopUpdate = false;

    /// <summary>
    /// Makes the next Start treat the scene as unseen, so it plays the intro, or goes to HexEntry
    /// if that has not been seen yet.
    /// </summary>
    public static void ResetScene() { notSeenStart = true; }

    void Awake()
    {
        stopUpdate = false;

        // it seems that if the configuration is being changed,
        // Unity doesn't honor the Fade overlay on StartMenu

        if (BackgroundEventsClass.JustChangedLanguage)
        {
            // Cleared at once so the language-change handling applies to this single load only.
            BackgroundEventsClass.JustChangedLanguage = false;
            notSeenStart = true;
            doFade = false;

            // After a language change the Blackout2 overlay is made opaque white but hidden, so no
            // fade overlay appears on the reloaded start menu.
            GameObject go = GameObject.Find("Blackout2");
            if ((bool)go)
            {
                SpriteRenderer spriteRenderer = go.GetComponent<SpriteRenderer>();
                if ((bool)spriteRenderer)
                {
                    spriteRenderer.color = new Color(1, 1, 1, 1);
                    spriteRenderer.enabled = false;
                }
            }
        }
        else
        {
            doFade = true;
        }

		NCGUI.SetPullTabsActiveState (false);

        // The music source is switched off here; Start re-enables it only on the start-menu or
        // finished-game paths, so a load or restart stays silent.
        AudioSource bg = gameObject.GetComponent<AudioSource>();
        if ((bool)bg)
        {
            tsVolume = bg.volume;
            bg.enabled = false;
        }
    }

    // Use this for initialization
    void Start()
    {
        stopUpdate = false;

        // Clears Unity's asset cache every time this scene starts.
        Caching.CleanCache();

        stopMusic = false;

        // goToStartMenu is a one-shot request: it is reset to 0, the cursor goes back to the
        // default (null texture), and the start-menu path is forced.
        if (PlayerPrefs.GetInt("goToStartMenu") != 0)
        {
            PlayerPrefs.SetInt("goToStartMenu", 0);
            Cursor.SetCursor(null, Vector2.zero, CursorMode.ForceSoftware);
            notSeenStart = true;
        }

        // Finishing the game also turns off ContinueGamePossible, so no continue option is left
        // pointing at the completed run.
        if (PlayerPrefs.GetInt("justFinishedGame", 0) != 0)
        {
            PlayerPrefs.SetInt("justFinishedGame", 0);
            PlayerPrefs.SetInt("ContinueGamePossible", 0);
            justFinishedGame = true;
        }

        // Each of these one-shot flags is read and then reset to 0 whatever its value, so it
        // affects only the current pass.
        bool macroWasQuit = false;
        if (PlayerPrefs.GetInt("justQuitGame", 0) != 0) macroWasQuit = true;
        PlayerPrefs.SetInt("justQuitGame", 0);

        bool wasRestart = false;
        if (PlayerPrefs.GetInt("doingRestart", 0) != 0) wasRestart = true;
        PlayerPrefs.SetInt("doingRestart", 0);

        bool wasLoading = false;
        if (PlayerPrefs.GetInt("justLoading", 0) != 0) wasLoading = true;
        PlayerPrefs.SetInt("justLoading", 0);

        if (!(bool)ts)
        {
            ts = gameObject.GetComponent<AudioSource>();
        }

        // Loading a save or restarting keeps the music off. The start path or a just-finished game
        // turns it on. In any other case the source stays as Awake left it, disabled.
        if (wasLoading || wasRestart)
        {
            if (!(bool)ts)
            {
                ts = gameObject.GetComponent<AudioSource>();
            }

            if ((bool)ts)
            {
                ts.enabled = false;
            }
        }
        else if (notSeenStart || justFinishedGame)
        {
            if (!(bool)ts)
            {
                ts = gameObject.GetComponent<AudioSource>();
            }

            if ((bool)ts)
            {
                ts.enabled = true;
            }
        }

        settingsObject = GameObject.Find("PersistentSettings");
        if ((bool)settingsObject)
        {
            preferences = settingsObject.GetComponent<PersistentScript>();
        }

        // All settings and routing below depend on PersistentScript being found; without it the
        // scene applies nothing and goes nowhere.
        if (preferences != null)
        {
            // Volumes are stored as 0 to 10 (default 10) and divided by 10, so a stored 7 becomes
            // 0.7.
            int desiredMusicVolume = PlayerPrefs.GetInt("VolumeMusic", 10);
            float adjust = (float)desiredMusicVolume;
            adjust = adjust / 10.0f;
            preferences.SetMusicVolTo(adjust);

            int desiredSoundVolume = PlayerPrefs.GetInt("VolumeSound", 10);
            adjust = (float)desiredSoundVolume;
            adjust = adjust / 10.0f;
            preferences.SetSoundVolTo(adjust);

            // firstTimeInGame is true only when the start menu is unseen, no game was just
            // finished and HexEntry has not been shown this run.
            bool firstTimeInGame = false;
            if (notSeenStart == true)
            {
                if (justFinishedGame == false)
                {
                    if (seenHex == false)
                    {
                        firstTimeInGame = true;
                    }
                }

            }

            // HexEntry is loaded at most once per run and Start returns early, skipping quality
            // setup and the intro. On the next start of this scene notSeenStart is still true, so
            // the intro then plays.
            if ((firstTimeInGame) && (seenHex == false))
            {
                seenHex = true;
                firstTimeInGame = false;
                SceneManager.LoadScene("HexEntry",LoadSceneMode.Single);
                return;
            }

            // Stored quality levels above 2 become an automatic choice, which is written back: 1
            // if graphics memory exceeds 1200 MB, otherwise 0. For example, a stored 3 on a 2048
            // MB card becomes 1.
            int currentQuality = QualitySettings.GetQualityLevel();
            int desiredQuality = preferences.GetQualityLevel();
            if (desiredQuality > 2)
            {
                if (SystemInfo.graphicsMemorySize > 1200) desiredQuality = 1;
                else desiredQuality = 0;

                if (preferences != null)
                {
                    preferences.SetQualityLevel(desiredQuality);
                }
            }

            if (currentQuality != desiredQuality)
            {
                QualitySettings.SetQualityLevel(desiredQuality);
            }

            // Only level 2 turns on vignette and bloom and targets 60 fps; levels 0 and 1 run at
            // 30 fps.
            if (desiredQuality == 2)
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

            // The intro plays on the first pass of a run, or whenever the startMenuSeen pref is
            // still unset (GetInt defaults to 0). Both are marked as seen here, so later passes go
            // straight to Loader.
            if ((notSeenStart == true) || (PlayerPrefs.GetInt("startMenuSeen") == 0))
            {
                notSeenStart = false;
                PlayerPrefs.SetInt("startMenuSeen", 1);

                if ((bool)settingsObject)
                {
                    Gui mainGui = settingsObject.GetComponent<Gui>();
                    if ((bool)mainGui)
                    {
                        // The cursor is hidden when the picker override is on and no mouse is
                        // active, or on Windows Mobile; otherwise the regular cursor is shown.
                        if ((PersistentScript.EnablePickerOverride && BackgroundEventsClass.MousePointerCurrentlyActive == false) || PersistentScript.IsWindowsMobile)
                        {
                            mainGui.MakeCursorInvisible();
                        }
                        else
                        {
                            mainGui.ChangeToRegularCursor();
                        }
                    }
                }

                SequenceManager.StreamAndSpawnSequence("IntroSequence", doFade);
            }
            else
            {
                // 27 juni 2015
                // This has been changed to simply go straight to level loading with no interruption.

                Loader();
            }


        }
    }

    /// <summary>
    /// Stops playback at once without a fade. Loader uses it and also freezes Update, so any
    /// pending fade is not advanced further.
    /// </summary>
    public void StopMusicNow()
    {
        if (!(bool)ts)
        {
            ts = gameObject.GetComponent<AudioSource>();
        }

        if ((bool)ts)
        {
            if (ts.isPlaying)
            {
                ts.Stop();
            }
        }
    }

    /// <summary>
    /// Arms a fade-out from the current volume to 0, only while the source is playing; Update
    /// lowers the volume and stops the source when the fade completes.
    /// </summary>
    public void StopMusic()
    {
        if (!(bool)ts)
        {
            ts = gameObject.GetComponent<AudioSource>();
        }

        if ((bool)ts)
        {
            if (ts.isPlaying)
            {

                currentTime = 0;
                stopMusic = true;
                startVol = ts.volume;
                targetVol = 0;
            }
        }

    }

    /// <summary>
    /// Starts playback at zero volume and arms a fade-in to tsVolume; it is ignored if the source
    /// is already playing.
    /// </summary>
    public void StartMusic()
    {
        if (!(bool)ts)
        {
            ts = gameObject.GetComponent<AudioSource>();
        }

        if ((bool)ts)
        {
            if (!ts.isPlaying)
            {
                currentTime = 0;
                startMusic = true;
                startVol = 0.0f;
                targetVol = tsVolume;
                ts.volume = 0.0f;
                ts.Play();
            }
        }

    }


    private bool gamePadPresent;
    private Vector3 mouse = Vector3.zero;

    // Update is called once per frame
    void Update()
    {
        if (stopUpdate)
        {
            return;
        }

        // A pending fade-out takes precedence: while stopMusic is set, the fade-in branch is not
        // processed.
        if (stopMusic)
        {
            if (!(bool)ts)
            {
                ts = gameObject.GetComponent<AudioSource>();
            }

            if ((bool)ts)
            {


                if (ts.isPlaying)
                {
                    // Mathf.Lerp clamps currentTime to 0..1. The end check runs before the
                    // increment, so the frame that reaches 1 first sets the target volume and only
                    // then stops. At 60 fps the fade takes about 60 frames.
                    ts.volume = Mathf.Lerp(startVol, targetVol, currentTime);
                    if (currentTime >= 1.0f)//completely faded out
                    {

                        ts.Stop();
                        stopMusic = false;
                    }
                    currentTime += Time.deltaTime / 1.0f;

                }
            }

        }
        else if (startMusic)
        {
            if (!(bool)ts)
            {
                ts = gameObject.GetComponent<AudioSource>();
            }

            if ((bool)ts)
            {
                ts.volume = Mathf.Lerp(startVol, targetVol, currentTime);
            }

            if (currentTime >= 1.0f)
            {
                startMusic = false;
            }
            currentTime += Time.deltaTime / 1.0f;
        }

        // When a pad was used recently, the cursor is hidden and the mouse position remembered;
        // any later mouse movement away from that spot shows it again.
        if (gamePadPresent)
        {
            if (NCConsoleInputModule.RecentlyUsedPad() && Cursor.visible)
            {
                Cursor.visible = false;
                mouse = Input.mousePosition;
            }
            else if (Input.mousePosition != mouse)
            {
                Cursor.visible = true;
                mouse = Vector3.zero;
            }
        }

	   // Escape first closes the pause overlay and restores unpaused sound. Otherwise the open
	   // menu overlays are checked in a fixed order and the first one found is popped. Only when
	   // none is open does Escape quit.
	   if (PersistentScript.KeyboardPlatform)
	   {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                GameObject system = GameObject.Find("NCootalotGUI");
                if ((bool)system)
                {
                    NCGUI someGui = system.GetComponent<NCGUI>();
                    if ((bool)someGui)
                    {

                        GameObject findPMO = GameObject.Find("PauseMenuOverlay");
                        if ((bool)findPMO)
                        {
                            PersistentScript.SwitchToUnpausedSoundStatic();
                            someGui.TrashOverlay();
                        }
                        else
                        {
                            GameObject findIt = GameObject.Find("FilePanelOverlay");

                            if ((bool)findIt)
                            {
                                NCGUIDialogWindow myWin = findIt.GetComponent<NCGUIDialogWindow>();
                                if ((bool)myWin)
                                {
                                    // The file panel releases its image memory and is not popped
                                    // here; the later lookups and the pop are skipped because
                                    // findIt is already set.
                                    myWin.FreeImageMemory();
                                }
                            }


                            if (!(bool)findIt)
                            {
                                findIt = GameObject.Find("ExtrasMenuOverlay");
                                if ((bool)findIt)
                                {
                                    NCGUIOverlay myWin = findIt.GetComponent<NCGUIOverlay>();
                                    if ((bool)myWin)
                                    {
                                        // The extras overlay runs its exit handler and is then
                                        // popped by the shared TryPopOverlay step below.
                                        myWin.AndroidExitExtras();
                                    }
                                }
                            }

                            if (!(bool)findIt)
                            {
                                findIt = GameObject.Find("RoguesGalleryOverlay");
                            }

                            if (!(bool)findIt)
                            {
                                findIt = GameObject.Find("SettingsMenuOverlay");
                            }

                            if (!(bool)findIt)
                            {
                                findIt = GameObject.Find("CreditsOverlay");
                            }

                            if ((bool)findIt)
                            {
                                NCGUIOverlay myWin = findIt.GetComponent<NCGUIOverlay>();
                                if ((bool)myWin)
                                {
                                    myWin.TryPopOverlay();
                                }
                            }

                            // With no overlay open, Escape quits the app and deactivates the intro
                            // start-menu overlay.
                            if ((!(bool)findIt) && (Input.GetKeyDown(KeyCode.Escape)))
                            {
                                SequenceFunctions.QuitApp();

                                GameObject ending = GameObject.Find("IntroStartMenuOverlay");
                                if ((bool)ending)
                                {
                                    ending.SetActive(false);
                                }
                            }
                        }
                    }
                }
            }
        }
	}

    /// <summary>
    /// Freezes Update, stops the music, then loads the level saved under currentLevel; a value of
    /// 0, meaning nothing saved, is mapped to level 1.
    /// </summary>
    public void Loader()
    {
        stopUpdate = true;

        StopMusicNow();

        int curLevel = 0;

        curLevel = NCPlayerPrefs.GetInt("currentLevel", 0);

        if (curLevel == 0)
        {
            LoadLevelForApp(1);
        }
        else
        {
            LoadLevelForApp(curLevel);
        }
    }

    // can be called by another script to load any of the available level scenes:
    // Level1 | Level2 | etc -- handles any iterations on the theme, too
    public void LoadLevelForApp(int level)
    {
        // Levels outside 0 to GetCountOfAllLevels() - 1 are ignored without any message.
        if ((level < PersistentScript.GetCountOfAllLevels()) && (level >= 0))
        {

            // Pull tabs are hidden for level 0, for levels 34 and above except 37, and for level 1
            // when no level is saved.
            if ((level == 0) || ((level >= 34) && (level != 37)) || ((level == 1) && (NCPlayerPrefs.GetInt("currentLevel", 0) == 0)))
            {
                NCGUI.SetPullTabsActiveState(false);
            }

            // Loading goes through BackgroundEventsClass when the settings object has one.
            // Otherwise it finds the PersistentTag object, clears its Gui display and tutorial
            // note, signals a new level, and loads through PersistentScript.LoadTheLevel.
            BackgroundEventsClass settings = settingsObject.GetComponent<BackgroundEventsClass>();
            if (settings != null)
            {
                settings.LoadLevelForApp(level, false,1);
            }
            else
            {
                settingsObject = GameObject.FindGameObjectWithTag("PersistentTag");

                Gui myGui = null;

                if (settingsObject != null)
                {
                    if (myGui == null)
                    {
                        myGui = settingsObject.GetComponent<Gui>();
                    }


                    if (myGui != null)
                    {
                        if (myGui.GetActiveMode() != Gui.activeMode.Nothing)
                        {
                            myGui.StopDisplayOfAnything();
                        }
                        myGui.HideTutorialNote();
                        myGui.NewLevelLoaded();
                    }

                }
                PersistentScript.LoadTheLevel(level);
            }
        }
    }

}
