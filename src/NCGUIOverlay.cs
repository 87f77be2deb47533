/*
 * Drives one overlay panel's life: setup in Start, per-frame transitions and input in Update, and
 * closing through NCGUI. Start first applies one-shot static requests (scene-zero transition,
 * background colour, pause override) that the static Next* methods store before the next overlay
 * starts, then clears them. The static overlayStack is shared by all overlays: TryPushOverlay
 * records the current overlay's name before loading another, and TryPopOverlay goes back to the
 * recorded overlay or closes when the stack is empty. Clock-wipe flags are set by UI actions and
 * acted on in Update once NCGUI reports the transition is done. PopHints and UpdateHints grow and
 * then shrink temporary markers over hint hotspots.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class NCGUIOverlay : MonoBehaviour, IPointerClickHandler
{

    /// <summary>
    /// Holds overlay GameObject names, not overlay objects. It outlives any single overlay because
    /// it is static.
    /// </summary>
    public static Stack<string> overlayStack = new Stack<string>();
    /// <summary>
    /// These one-shot flags are consumed by the next overlay's Start, which resets each one so it
    /// affects only one overlay.
    /// </summary>
    static bool bNextSceneZero = false;
    static bool bNextColor = false;
    static bool bIgnorePause = false;


    public bool PauseGameOnLoad;
    public bool StretchToFit;
    public bool NoBackButton;
    /// <summary>
    /// The overlay closes itself once this object is inactive in the hierarchy. See
    /// AutoTerminatationCheck.
    /// </summary>
    public GameObject AutoTerminateOnInactive;
    /// <summary>
    /// Unscaled seconds since Start. OnDisable uses it to skip the auto-close check during the
    /// first second.
    /// </summary>
    float LiveTime = 0;

    public bool OverrideBackgroundColor = false;
    public Color backgroundColour;
    public bool invisibleBackground = false;

    public Text UpdateWithNewNewsNumber;
    public GameObject HideWhenNoNewNews;

    public bool TriggerClockWipe;

    public bool TriggerClearOverlayOnTransition;
    public bool TriggerNewGameOnTransition;
    public bool TriggerTransitionToSceneZero;
    public bool TriggerContinueGameOnTransition;

    public GameObject FirstFocus;

    public bool ShowHintSign;

    /// <summary>
    /// Makes the first Update start the opening wipe once per instance.
    /// </summary>
    bool wipedIn;

    /// <summary>
    /// Reset in Start, so pointer state is cleared on the first Update of each overlay.
    /// </summary>
    bool calledClearMess;

    public UnityEvent InvokeOnClose;

    public InputField SelectInputAfterFirstUpdate;

    public void PlayHoverSound()
    {
        NCGUI.PlayHoverStatic();
    }

    public void PlayClickSound()
    {
        NCGUI.PlayClickStatic();
    }
    
	void Start () {
        // Reset here because Start runs again if the same component is reused, and the first-frame
        // clear must repeat.
        calledClearMess = false;

        if (bNextSceneZero)
        {
            TriggerTransitionToSceneZero = true;
            bNextSceneZero = false;
        }

        

        if (bNextColor)
        {
            bNextColor = false;
            OverrideBackgroundColor = true;
            backgroundColour = nextColor;
        }

        // With the override, the game is paused here, and PauseGameOnLoad is cleared so the block
        // below does not pause a second time.
        if (bIgnorePause)
        {
            bIgnorePause = false;
            NCGUI.Pause();
            PauseGameOnLoad = false;
        }

        LiveTime = 0;

        if (PauseGameOnLoad)
        {
            NCGUI.Pause();
        }

        if (OverrideBackgroundColor)
        {
            NCGUI.SetOverlayBackgroundColour(backgroundColour);
        }
        else if (invisibleBackground)
        {
            // Used only when OverrideBackgroundColor is off; an explicit colour wins over
            // invisibleBackground.
            NCGUI.SetOverlayBackgroundColourInvisible(new Color(0, 0, 0, 0));
        }

        if (StretchToFit)
        {
            RectTransform rt = GetComponent<RectTransform>();
            if (rt)
            {
                // Zero offsets make the RectTransform fill its anchors.
                rt.offsetMin = Vector2.zero;
                rt.offsetMax = Vector2.zero;
            }
        }

        if (NoBackButton)
        {
            NCGUI.DisableOverlayBackButton();
        }

        if (ShowHintSign)
        {
            NCGUI.ShowOverlayHint();
        }
        else
        {
            NCGUI.UnshowOverlayHint();
        }

        Text[] texts = GetComponentsInChildren<Text>();
        for (int i = 0; i < texts.Length; ++i)
        {
            // Marks every child Text dirty so each is rebuilt on the overlay's first layout.
            texts[i].SetAllDirty();
        }

        //if there's no gamepad connection, then don't bother setting this. If there is, and the settings screen is being loaded, then it indicates that the gamepad is already on.
        if (FirstFocus != null
            && NCConsoleInputModule.JoysticksFound())
        {
            // Focus goes to FirstFocus only when NCConsoleInputModule reports joysticks; otherwise
            // nothing is preselected.
            UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(FirstFocus);
        }

        
        
        
    }

    /// <summary>
    /// Differs from CloseOverlay only by passing true to ClearOverlay and by skipping the sound
    /// switch.
    /// </summary>
    public void FlushIntoOverlayLimbo()
    {
        NCGUI.ClearOverlay(true);
        NCGUI.ResetOverlayBackgroundColour();
    }

    public void CloseOverlay()
    {
        //system option overlay currently has legacy parents - thus it has custom code
        //I know I should go back and normalise it, but meh.

        if (PersistentScript.GetLoadedLevel() > 0)
        {
            // Matched case-insensitively on the object name, and only outside level 0, so
            // pause-type overlays restore unpaused sound when closed.
            if (gameObject.name.IndexOf("pause", System.StringComparison.OrdinalIgnoreCase) > -1
                || gameObject.name.IndexOf("filepaneloverlay", System.StringComparison.OrdinalIgnoreCase) > -1)
            {
                //take us out of the pause fading
                PersistentScript.SwitchToUnpausedSoundStatic();
            }
        }

        NCGUI.ClearOverlay(false);
        NCGUI.ResetOverlayBackgroundColour();
    }

    /// <summary>
    /// Closes this overlay and opens the named one from Resources. The stack is left unchanged.
    /// </summary>
    public void CloseOverlay(string name)
    {
        //load this overlay, and remove this one
        NCGUI.ClearOverlay(false);
        NCGUI.ResetOverlayBackgroundColour();
        NCGUI.LoadAndShowOverlayFromResources(name, null);
    }

    public void LoadGameOverlay()
    {
        NCGUI.ClearOverlay(false);
        NCGUI.ResetOverlayBackgroundColour();
        NCGUI.TriggerLoadGameMenu();
    }

    public void SaveGameOverlay()
    {
        NCGUI.ClearOverlay(false);
        NCGUI.ResetOverlayBackgroundColour();
        GameObject guiObject = GameObject.Find("NCootalotGUI");
        if (guiObject)
        {
            NCGUI gui = guiObject.GetComponent<NCGUI>();
            if (gui)
            {
                gui.SaveClicked();
            }
        }
    }

    /// <summary>
    /// Acts only when the language has just changed and level 0 is loaded. The Blackout2 sprite is
    /// made opaque and enabled before level 0 reloads.
    /// </summary>
    public void ReloadIntro()
    {
        if (BackgroundEventsClass.JustChangedLanguage)
        {
            if (PersistentScript.GetLoadedLevel() == 0)
            {
                //trigger the back light back on. this has to happen because the music doesn't stop playing when you go back to the intro
                GameObject go = GameObject.Find("Blackout2");
                if (go)
                {
                    SpriteRenderer r = go.GetComponent<SpriteRenderer>();
                    if (r)
                    {
                        r.color = new Color(1, 1, 1, 1);
                        r.enabled = true;
                        
                    }
                }
                PersistentScript.LoadTheLevel(0);
            }
        }
    }

    public void ToTwitter()
    {
        PersistentScript.GoToTwitter();
    }

    public void ToFacebook()
    {
        PersistentScript.GoToFacebook();
    }

    public void ToStore()
    {
        PersistentScript.GoToStorePage();
    }

    public void ToNews()
    {
        string URL = PersistentScript.GetInAppNewsURL();
        if (!string.IsNullOrEmpty(URL))
            Application.OpenURL(URL);
    }

    public void ToHiddenArmada()
    {
        Application.OpenURL(PersistentScript.IxvatosAdress);
    }

    /// <summary>
    /// On news platforms, any counter above the stored previous value is saved as read before the
    /// news page opens. Elsewhere a localised URL is opened, if there is one.
    /// </summary>
    public void ToASH()
    {

        if (PersistentScript.NewsPlatform)
        {
            int currentNews = PersistentScript.GetCurrentNewsCounter();
            int prevNews = PersistentScript.GetPreviousNewsCounter();

            if (currentNews > prevNews)
            {
                //acknowledge the news
                PersistentScript.SetPreviousNewsCounter(currentNews);
            }
            ToNews();
        }
        else
        {
            string sysLang = PersistentScript.GetStaticSystemLanguage();
            string URL = PersistentScript.GetLocalizedURL();
            if (!string.IsNullOrEmpty(URL))
                Application.OpenURL(URL);
        }
    }

    /// <summary>
    /// Shows achievements when authentication already worked; otherwise it only turns Game Center
    /// on.
    /// </summary>
    public void ToGameCenter()
    {
        GameObject persistent = GameObject.Find("PersistentSettings");
        if (persistent != null)
        {
            GameCenterController gc = persistent.GetComponent<GameCenterController>();
            if (gc)
            {
                if (GameCenterController.AuthenticationWorked)
                {
                    gc.ShowAchievementUI();
                }
                else
                {
                    gc.SetGameCenterActivated(true);
                }
            }
        }
    }

    public void AndroidExitExtras()
    {
        GameObject persistent = GameObject.Find("PersistentSettings");
        if (persistent != null)
        {
            GameCenterController gc = persistent.GetComponent<GameCenterController>();
            if (gc)
            {
                if (!gc.GameCenterStillActive())
                {
                    gc.DeactivateGameCenter();
                }
            }
        }
    }

    /// <summary>
    /// Does nothing when the stack top equals the requested overlay. The current overlay's name is
    /// pushed only after the load succeeds, so a failed load leaves the stack unchanged.
    /// </summary>
    public void TryPushOverlay(string overlay)
    {
        string top = string.Empty;

        if (overlayStack.Count > 0)
        {
            top = overlayStack.Peek();
        }

        if (top != null && top == overlay)
        {
            return;
        }

        string name = gameObject.name;
        bool loaded = NCGUI.LoadAndShowOverlayFromResources(overlay, null);
        if (loaded)
            overlayStack.Push(name);
    }

    static string SequenceToFireOnOverlayClear;
    /// <summary>
    /// Stores a sequence name that TryPopOverlay plays when a pop finds the stack empty.
    /// </summary>
    public static void OverlayStackGoesBackToSequence(string s)
    {
        SequenceToFireOnOverlayClear = s;
    }

    /// <summary>
    /// With an empty stack, this closes the overlay. In level 0 it first fires the intro animator's
    /// "tLeadIn" trigger, and if a sequence is pending, it spawns it and clears it. Otherwise it
    /// pops one name: a different name reloads that overlay, and this overlay's own name trashes
    /// it.
    /// </summary>
    public void TryPopOverlay()
    {
        if (overlayStack.Count < 1)
        {
            if (PersistentScript.GetLoadedLevel() == 0)
            {
                GameObject intSeq = GameObject.Find("IntroSequence");
                if (intSeq)
                {
                    Animator a = intSeq.GetComponent<Animator>();
                    if (a)
                    {
                        a.SetTrigger("tLeadIn");
                    }
                }
            }

            bool b = false;
            if (SequenceToFireOnOverlayClear != null && SequenceToFireOnOverlayClear.Length > 0)
            {
                b = true;
            }

            if (b)
            {
                SequenceManager.StreamAndSpawnSequence(SequenceToFireOnOverlayClear, true);
                SequenceToFireOnOverlayClear = string.Empty;

                CloseOverlay();
            }
            else
            {
                CloseOverlay();
            }
            return;
        }

        //get overlay that we're being popped back to
        string top = overlayStack.Pop();
        if (top == null)
        {
            CloseOverlay();
            return;
        }

        if (top != gameObject.name)
        {
            NCGUI.LoadAndShowOverlayFromResources(top, null);
            return;
        }

        //if not, just kill thyself.
        NCGUI.TrashTheOverlay();
    }

    public void QuitGame()
    {
        GameObject persistent = GameObject.FindGameObjectWithTag("PersistentTag");

        // Both flags are written before any level load so the next scene can read them.
        PlayerPrefs.SetInt("goToStartMenu", 1);
        PlayerPrefs.SetInt("justQuitGame", 1);

        if (persistent)
        {
            BackgroundEventsClass bec = persistent.GetComponent<BackgroundEventsClass>();
            if (bec)
            {
                // Mobile loads level 42 and other platforms level 0. If the persistent object or
                // its BackgroundEventsClass is missing, NCGUI.QuitGame is used instead.
                if (PersistentScript.MobilePlatform)
                {
                    bec.LoadLevelForApp(42, false, 1);
                }
                else
                {
                    bec.LoadLevelForApp(0, false, 1);
                }
                NCGUI.TrashTheOverlay();
            }
            else
            {
                NCGUI.QuitGame();
            }
        }
        else
        {
            NCGUI.QuitGame();
        }
    }

    public void PushLoadMenu()
    {
        // File-menu mode is prepared before the push so the file panel opens in load mode.
        NCGUI.PrepFileMenuLoadMode();
        this.TryPushOverlay("FilePanelOverlay");
    }

    /// <summary>
    /// Only sets flags. Update starts the wipe this frame, then closes the overlay and continues
    /// the game once NCGUI reports the transition has finished.
    /// </summary>
    public void ContinueGame()
    {
        TriggerClockWipe = true;
        TriggerContinueGameOnTransition = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (!calledClearMess)
        {
            NCConsoleInputModule.ClearPointerMess();
            calledClearMess = true;
        }

        if (poppingHints)
            UpdateHints();

        if (!wipedIn)
        {
            wipedIn = true;
            // Opening wipe with arguments 0 and false, unlike the 0.8f and true used for outgoing
            // wipes below.
            NCGUI.StartTransition(NCGUI.TransitionTypes.clockWipe, 0, false);
        }

        if (TriggerClockWipe)
        {
            NCGUI.StartTransition(NCGUI.TransitionTypes.clockWipe, 0.8f, true);
            TriggerClockWipe = false;
        }

        if (TriggerClearOverlayOnTransition && NCGUI.TransitionedOut())
        {
            TriggerClearOverlayOnTransition = false;
            CloseOverlay();
        }

        // The new-game flag is checked before continue. Whichever runs restarts a wipe, closes the
        // overlay, and returns so the rest of this frame is skipped.
        if (NCGUI.TransitionedOut())
        {
            if (TriggerNewGameOnTransition)
            {
                TriggerNewGameOnTransition = false;
                NCGUI.StartTransition(NCGUI.TransitionTypes.clockWipe, 0, false);
                CloseOverlay();
                NCPlayerPrefs.TriggerNewGame();
                return;
            }
            else if (TriggerContinueGameOnTransition)
            {
                TriggerContinueGameOnTransition = false;
                NCGUI.StartTransition(NCGUI.TransitionTypes.clockWipe, 0, false);
                CloseOverlay();
                NCPlayerPrefs.ContinueGame();
                return;
            }
        }

        if (TriggerTransitionToSceneZero)
        {
            TriggerTransitionToSceneZero = false;
            // The stored level is deleted and the next level load is flagged to be ignored before
            // level 0 loads.
            PlayerPrefs.DeleteKey("levelToLoad");
            NCGUI.IgnoreNextLevelLoad();
            PersistentScript.LoadTheLevel(0);

            return;
        }

        LiveTime += Time.unscaledDeltaTime;

        AutoTerminatationCheck();

        // Cleared after one attempt, so the input field is selected at most once, and only if it
        // is active.
        if (SelectInputAfterFirstUpdate)
        {
            if (SelectInputAfterFirstUpdate.gameObject.activeInHierarchy)
            {
                SelectInputAfterFirstUpdate.Select();
            }
            SelectInputAfterFirstUpdate = null;
        }

        // Escape trashes the overlay only on keyboard platforms and only when the back button is
        // allowed.
        if (!NoBackButton && PersistentScript.KeyboardPlatform)
        {
            if (Input.GetKeyDown((KeyCode.Escape)))
            {
                NCGUI.TrashTheOverlay();
            }
        }
    }

    void AutoTerminatationCheck()
    {
        if (AutoTerminateOnInactive
            && !AutoTerminateOnInactive.activeInHierarchy)
        {
            CloseOverlay();
        }
    }

    /// <summary>
    /// An overlay disabled within its first second of life skips this check.
    /// </summary>
    void OnDisable()
    {
        if (LiveTime > 1)
        {
            AutoTerminatationCheck();
        }
    }

    internal static void NextOverlayGoesToSceneZero()
    {
        bNextSceneZero = true;
    }

    static Color nextColor;
    internal static void NextOverlayHasBackgroundColor(Color c)
    {
        bNextColor = true;
        nextColor = c;
    }

    internal static void NextOverlayIgnoresGamePauseSetting()
    {
        bIgnorePause = true;
    }

    /// <summary>
    /// Write-only. The stored callback runs last in DoOnClose.
    /// </summary>
    public NCGUI.OverlayCallback CloseCallback
    {
        set { callOnClose = value; }
    }
    NCGUI.OverlayCallback callOnClose = null;

    /// <summary>
    /// The order is the InvokeOnClose UnityEvent, then removal of any popped hints, then the
    /// callback.
    /// </summary>
    internal void DoOnClose()
    {
        if (InvokeOnClose != null)
            InvokeOnClose.Invoke();

        if (poppedHints != null && poppedHints.Length > 0)
        {
            foreach (var go in poppedHints)
                Destroy(go);
        }

        poppingHints = false;
        
        if (callOnClose != null)
        {
            callOnClose();
        }
    }

    public void OnPointerClick(PointerEventData ed)
    {
        //for overlays in general. Take if off.
        if (NCGUI.bUsePickerFrame)
        {
            NCGUIOverlayHotspot.DestroyPicker();
        }
    }

    public void PurgeOverlayLimbo()
    {
        NCGUI.PurgeOverlayLimbo();
    }

    public static void ClearPendingSequences()
    {
        SequenceToFireOnOverlayClear = string.Empty;
    }

    bool poppingHints;
    GameObject[] poppedHints;
    float PopTimer;
    /// <summary>
    /// Ignored while hints are already popping or when no prototype is given. One copy is made for
    /// each child hotspot with AppearsAsHint, parented beside the prototype.
    /// </summary>
    internal void PopHints(GameObject overlayHintPrototype)
    {
        if (poppingHints || !overlayHintPrototype)
            return;

        PopTimer = 0;
        poppingHints = true;

        List<GameObject> newHints = new List<GameObject>();
        NCGUIOverlayHotspot[] sites = GetComponentsInChildren<NCGUIOverlayHotspot>();
        GameObject newHint = null;
        
        foreach (var site in sites)
        {
            if (site.AppearsAsHint)
            {
                newHint = Instantiate(overlayHintPrototype);
                newHints.Add(newHint);
                newHint.transform.SetParent(overlayHintPrototype.transform.parent);
                newHint.SetActive(true);
                newHint.transform.localScale = Vector3.one;

                RectTransform rt = site.GetComponent<RectTransform>();
                if (rt)
                {
                    Vector3[] corners = new Vector3[4];
                    rt.GetWorldCorners(corners);
                    newHint.transform.position = Vector3.zero;
                    // The hint goes to the average of the four world corners, which is the rect's
                    // centre. Z is then set to 0.
                    foreach (var corner in corners)
                        newHint.transform.position += corner;
                    newHint.transform.position /= 4;
                    Vector3 pos = newHint.transform.position;
                    pos.z = 0;
                    newHint.transform.position = pos;
                }
                else
                {
                    newHint.transform.position = site.transform.position;
                }

            }
        }

        poppedHints = newHints.ToArray();
    }

    /// <summary>
    /// Scale follows sin of unscaled time, clamped to 0–1. It reaches full size at about 1.57 s and
    /// is back to 0 near 3.14 s, when the hints are destroyed. At 0.5 s the scale is about 0.48.
    /// </summary>
    void UpdateHints()
    {
        PopTimer += Time.unscaledDeltaTime;

        if (PopTimer > Mathf.PI)
        {
            foreach (var go in poppedHints)
                Destroy(go);
            poppingHints = false;
            return;
        }

        float t = Mathf.Clamp01(Mathf.Sin(PopTimer));

        foreach (var go in poppedHints)
        {
            go.transform.localScale = Vector3.one * t;
        }
    }
}
