/*
 * Runs the game's on-screen dialogue layer: it times and shows spoken lines in speech bubbles,
 * walks dialogue plans chunk by chunk, offers and resolves dialogue choices, plays queued one-off
 * strings, and handles inventory clicks, hint markers and the mouse cursor. Awake pulls the shared
 * services (parser, sound, events, inventory, function calls) from the object tagged
 * PersistentTag, and most methods assume those references exist. Update is the driver: each frame
 * it handles inventory input, counts down the per-line timer, advances lines or queued strings,
 * and turns the static theMode into the next action. A dialogue goes DisplayTheDialogue →
 * RepositionCameraAndSwitch → Update → DialogueOrChoice → SetupNewDialogueLineAndDisplayIt →
 * DisplayDialogueLine → DisplayLineInBubble, with PickDialogue restarting that path after a
 * choice. Cursor appearance is kept in static flags that ShowCursor reads to rebuild the right
 * cursor after it was hidden or made inactive.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public partial class Gui : MonoBehaviour {

    /// <summary>
    /// Prefab for the hotspot markers made by HintHighlight; copies are recycled through theXQueue
    /// rather than destroyed.
    /// </summary>
    public GameObject TheX;
    /// <summary>
    /// Prefab for exit arrows made by HintHighlight; unlike the markers, each arrow is destroyed by
    /// HideHints.
    /// </summary>
    public GameObject TheArrowAsHint;

    /// <summary>
    /// Its components are 0.5, so ChangeCursorTexture treats it as a fraction and centres the
    /// hotspot: a 64×48 texture gets (32, 24).
    /// </summary>
    static Vector3 half = new Vector2(0.5f, 0.5f);
    /// <summary>
    /// Used as an absolute pixel hotspot (64, 64) where Cursor.SetCursor is called directly, with
    /// no fraction scaling.
    /// </summary>
    static Vector3 halfVec = new Vector2(64.0f, 64.0f);

	// All possible display modes that the Gui manages
	public enum activeMode {Dialogue, Choice, Inventory, String, Nothing};
    /// <summary>
    /// Static, so every Gui instance and GetTheModeStatic see the same mode; Update branches on it
    /// every frame.
    /// </summary>
    public static activeMode theMode = activeMode.Nothing;

    // All inline sentences in the dialogue script that are displayed through Nelly's speech bubble
    KeyValuePair<int, string> activeSentenceToDisplay = new KeyValuePair<int, string>(0, string.Empty);
    /// <summary>
    /// Set to the line that was showing when DisplayString starts a new one, and cleared once the
    /// mode returns to Nothing.
    /// </summary>
    KeyValuePair<int, string> previousActiveSentenceToDisplay = new KeyValuePair<int, string>(0, string.Empty);
    /// <summary>
    /// Filled by DisplayStrings and emptied one entry per DisplayString; Update drops the rest
    /// whenever the mode is not String.
    /// </summary>
    Queue<KeyValuePair<int, string>> toDisplay = new Queue<KeyValuePair<int, string>>();

    /// <summary>
    /// While above zero, Update counts this down instead of running dialogue or strings, and
    /// SetupNewDialogueLineAndDisplayIt delays the next line by it.
    /// </summary>
    public float TimerForWait;

    /// <summary>
    /// Set in Awake so the static ResetInventory can reach the most recently awakened instance.
    /// </summary>
    private static Gui lastGUI;

	// Some stuff for the overall appearance:
	public float timeScaler = 1f; // Response to setting of talking speed

	// Arrays and colors
	Color nellyColor = new Color((139/255f),0,(7/255f));
	Color lightGreyColor = Color.gray;
	Color colorToDisplay = Color.gray;
	string previousID = string.Empty;
	/// <summary>
	/// Markers shown by the current hint pass; HideHints moves them into theXQueue and ClearXs
	/// empties this list.
	/// </summary>
	List<GameObject> theXs = new List<GameObject>();
    /// <summary>
    /// Pool of hidden markers that HintHighlight dequeues before instantiating new ones;
    /// NewLevelLoaded empties it.
    /// </summary>
    Queue<GameObject> theXQueue = new Queue<GameObject>();
	/// <summary>
	/// Arrows shown by the current hint pass; they are destroyed 2.2 s after HideHints starts
	/// fading them.
	/// </summary>
	List<GameObject> theArrows = new List<GameObject>();

	// The interactive dialog aspect
	bool displayInventory = false; // Used for display inventory stuff
	bool displayDialogue = false; // Used for display dialogue
	bool displayDialogueChoice = false; // Used for display dialogue choice
	bool displayStrings = false; // Used for display dialogue
	/// <summary>
	/// Fallback line duration in seconds, used by TimeForSentence when a line has no audio and
	/// short text.
	/// </summary>
	float displayTime = 2.5f; // If go through dialogue, use this as the initial display time in seconds

	/// <summary>
	/// Set by DisplayDialogueLine; while true, Update advances activeDialoguePosition once the line
	/// timer runs out.
	/// </summary>
	bool displaying = false; // Whether currently displaying a dialogue line
	
	/// <summary>
	/// Seconds left for the current line; Update subtracts the frame time and treats zero or less
	/// as the line being finished.
	/// </summary>
	float timerForGui; // Timer for the Gui awareness of the flow of the dialogue
	/// <summary>
	/// Set when DisplayTheDialogue is told to wait; MovementFinished then starts the dialogue and
	/// RepositionCameraAndSwitch clears it.
	/// </summary>
	bool waiting = false; // if the object moves (so that GUI waits until the movement is done)
    bool timerByUpdate = false;
    /// <summary>
    /// Set by TimeForSentence when the duration came from audio or long text; Update then keeps the
    /// computed timer instead of resetting it to displayTime.
    /// </summary>
    bool timeByAudio = false; // are we going by the audio file during a string sequence?
    bool newUIPossible = false;

	/// <summary>
	/// -1 means no line of the current chunk has been shown, so position 0 counts as new in
	/// SetupNewDialogueLineAndDisplayIt.
	/// </summary>
	int previousActiveSentence; // The previously active sentence in the dialog script
	string sentenceToDisplay; // The actual sentence to display in the dialogue scene
    string tutorialNoteText; // The actual sentence to display in the tutorial scene
    string lineToDisplay;
	bool hintsOn;
    bool firstItem;

	// References and structs to other objects
	PersistentScript persist; // The PersistenceObject
	AGSParser theParser;
	BackgroundEventsClass events;
	EffectsPlayer soundEffects;
    VideoPlayer videoEffects;
    MoveObject dialogueMO;
	FunctionCalls theCalls;
    AudioReverbFilter theFilter;
    Image leftNipple;
    Image rightNipple;
    Image farLeftNipple;
    Inventory theInventoryOfGameObjects;
    GameObject handArrow;
    GameObject handRightArrow;

	/// <summary>
	/// SetupNewDialogueLineAndDisplayIt and DialogueOrChoice also treat a line as new when thePlan
	/// differs from thePreviousPlan, so a plan swap at the same position still displays.
	/// </summary>
	DialoguePlan thePlan, thePreviousPlan; // The nested list of all the future dialogue and the nested list of all the previous plan
	InventoryScripts theInventoryDescriptions;
	/// <summary>
	/// Index into dialogueToDisplay of the line being shown; reaching Count means the chunk is
	/// finished.
	/// </summary>
	int activeDialoguePosition; // the active dialogue position
	/// <summary>
	/// Its end topics supply the next choices in GetNextTopics, and its number is stored as a
	/// persistent flag once it starts.
	/// </summary>
	int activeChunkNo = 0;
	/// <summary>
	/// Name of the current speaker, or null when nobody talks; compared with each line's speaker to
	/// decide whether SwitchTalker must run.
	/// </summary>
	string talkingRightNow;

	/// <summary>
	/// Reset to zero by NewLevelLoaded and StopDisplayOfAnything.
	/// </summary>
	float cameraFOVorSizeBeforeZoom = 0.0f; // If camera changed, save before position here

	/// <summary>
	/// Lines of the chunk being played; DisplayTheDialogue and PickDialogue replace it and
	/// StopDisplayOfAnything clears it.
	/// </summary>
	List<DialogueLine> dialogueToDisplay; // The actual dialogue lines from the dialogue script that are to be displayed
	/// <summary>
	/// Options offered to the player as chunk number and first sentence; one entry is picked
	/// automatically by Update, more are shown through NCGUI.
	/// </summary>
	List<KeyValuePair<int, string>> nextChoice;

	MoveObject nellyMover;
	AnimationPicker nellysPicker;

	MoveObject bubbleMover;

	string hover;

	List<GameObject> toHighlight = new List<GameObject>();
    string firstExecuteAfter = string.Empty;

    /// <summary>
    /// Scripts to run after the current line; ExecuteAfter runs them once and then sets this to
    /// null.
    /// </summary>
    List<string> toExecuteAfter = new List<string>();
    /// <summary>
    /// First entry of the list ExecuteAfter last ran, so the same list is not run twice; emptied
    /// when a new line or a choice begins.
    /// </summary>
    string ExecutingRightNow;
	/// <summary>
	/// True while hint markers are up, so HintHighlight ignores repeat requests until ClearXs
	/// resets it.
	/// </summary>
	public bool deactivateHints = false;
	/// <summary>
	/// Set when StopTalkingVisualAndAudio ends a named speaker, so the next DisplayLineInBubble
	/// calls SwitchTalker again even for the same speaker.
	/// </summary>
	bool talkingDisabledForWait = false;

	bool deactivateMouseovers;
	bool subtitlesActive;

	// Shortening of the next sentence's display time
	bool shortenNextTimer;
	/// <summary>
	/// Value taken off the next computed line duration; SubtractTimeFromTimer sets it and
	/// TimeForSentence consumes it once.
	/// </summary>
	float shortenNextTimerByValue;

	/// <summary>
	/// Lets the first failed speaker renderer lookup pass; later failures make DisplayLineInBubble
	/// re-acquire Nelly or fall back to a narrator bubble.
	/// </summary>
	bool notFirstCall;

	public enum activeSide {Right, Left, Middle};
    /// <summary>
    /// Side derived from Nelly's facing by SetNellysActiveSide; it is the default side for every
    /// bubble.
    /// </summary>
    activeSide nellysActiveSide = activeSide.Middle;
    /// <summary>
    /// Side used for non-Nelly bubbles; reset to nellysActiveSide on each speaker switch and
    /// replaced by the speaker's own setting if it has one.
    /// </summary>
    activeSide overwrittenActiveSide = activeSide.Middle;
    /// <summary>
    /// True when the speaker's ObjectInteractive names a side; passed to NCGUI.BubbleSpeak with the
    /// side.
    /// </summary>
    bool overriddenActiveSide;
    /// <summary>
    /// Sprite renderer of the current non-Nelly speaker, cached so the per-frame redraw in String
    /// mode can skip the lookup.
    /// </summary>
    SpriteRenderer s;
    Vector2 bubbleOffset = Vector2.zero;
    Vector2 nellyBubbleOffset = Vector2.zero;
    float nippleOffset = 0;
    bool flipBubble = false;

    public SpriteRenderer nellySR;

	// For an inventory that serves as point-and-click
    Dictionary<string, Texture2D> theInventory = new Dictionary<string, Texture2D>();

    // Make the cursor change so that we know what we've got
    public Texture2D InvisibleCursorTexture;
    public Texture2D RegularGlowingCursor;
    public Texture2D RegularCursor;
    public Texture2D InactiveCursor;
    public Texture2D HandLeftCursor;
    public Texture2D HandRightCursor;

    public Texture2D HandLeftUpCursor;
    public Texture2D HandLeftDownCursor;
    public Texture2D HandRightUpCursor;
    public Texture2D HandRightDownCursor;
    public Texture2D HandDownCursor;
    public Texture2D HandUpCursor;

    public Texture2D HandBackTexture;
    public Texture2D HandLeftBackTexture;
    public Texture2D HandRightBackTexture;
    /// <summary>
    /// Last texture set through ChangeCursorTexture; PointToObject(null) restores it, and the
    /// regular cursor changes clear it so that path falls back to the plain cursor.
    /// </summary>
    Texture2D lastTexture = null;

    // Internal vars that know what's up
    Texture2D currentCursorTexture = null;
    /// <summary>
    /// Inventory item whose texture is on the cursor, or empty for the plain cursor; MakeCursorGlow
    /// and MakeCursorUnGlow fetch textures by this name.
    /// </summary>
    string currentCursorName = string.Empty;
    /// <summary>
    /// The cursor flags are static so the static ResetCursor can set them; ShowCursor rebuilds the
    /// cursor from isRegularCursor and isGlowingCursor.
    /// </summary>
    static bool isRegularCursor = false;
    static bool isGlowingCursor = false;
    // Two bools saying whether we want to hide the cursor, or lock it off entirely for a moment
	public static bool isHiddenCursor = false;
    /// <summary>
    /// Set with Cursor.visible = false; MakeCursorGlow and MakeCursorUnGlow do nothing while it is
    /// true.
    /// </summary>
    static bool isSwitchedOffCursor = false;
    // State machine for when something is inactive
	static bool isActiveCursor;

    /// <summary>
    /// While true, Update points the hand cursor at ExitToPointTo every frame.
    /// </summary>
    static bool isExitCursor = false;
    /// <summary>
    /// World x/y centre of the exit being hovered, stored by PointToObject.
    /// </summary>
    Vector2 ExitToPointTo = new Vector2();
	ObjectInteractive ExitsOI;
    /// <summary>
    /// PointToObject does not switch to the exit pointer for the exit with this name.
    /// </summary>
    public string ExitClicked;

    bool TouchPlatform = false;
    bool MobilePlatform = false;

    /// <summary>
    /// When true, the next DisplayLineInBubble call re-reads the speaker's renderer, colour and
    /// offsets, then sets this back to false.
    /// </summary>
    public bool ReReadTexture = false;

    /// <summary>
    /// Drops the cached mover and picker; DisplayString, DisplayDialogueLine and
    /// SetNellysActiveSide fetch them again through theCalls when next needed.
    /// </summary>
    public void ResetNelly() {
        nellyMover = null;
        nellysPicker = null;
    }

    /// <summary>
    /// Reuses an existing vignette object if any of the known names is found, and only when none
    /// exists loads the prefab from Resources and attaches it to the main camera.
    /// </summary>
    public void ActivateSpriteVignette() {
        GameObject vsp = null;
        // For mobile:
        if (MobilePlatform) {
            // Instantiate names copies with a "(Clone)" suffix, so both the prefab name and the
            // clone name are tried.
            vsp = theCalls.GameObjectFind("VignetteSprite");
            if (!vsp)
                vsp = theCalls.GameObjectFind("VignetteSprite(Clone)");
            if (!vsp)
                vsp = theCalls.GameObjectFind("VignetteSpriteMobile");
            if (!vsp)
                vsp = theCalls.GameObjectFind("VignetteSpriteMobile(Clone)");
        }
        else { // For PC platforms:
            vsp = theCalls.GameObjectFind("VignetteSprite");
            if (!vsp)
                vsp = theCalls.GameObjectFind("VignetteSprite(Clone)");
        }

        // A found object is only reactivated; its position and parent are left unchanged.
        if (vsp != null) {
            vsp.SetActive(true);
        }
        else {
            if (MobilePlatform)
                vsp = Instantiate(Resources.Load("VignetteSpriteMobile", typeof(GameObject))) as GameObject;
            else
                vsp = Instantiate(Resources.Load("VignetteSprite", typeof(GameObject))) as GameObject;
            // The new vignette takes the camera's x and y at z = 22 and becomes a child of the
            // camera, so it moves with it.
            Transform camT = Camera.main.transform;
            if (vsp && camT) {
                Vector3 vspPos = new Vector3(camT.position.x, camT.position.y, 22.0f);
                vsp.transform.position = vspPos;
                vsp.transform.parent = camT;
            }
        }
    }

    /// <summary>
    /// Searches the same names as ActivateSpriteVignette and only deactivates the object, so a
    /// later activation finds and reuses it.
    /// </summary>
    public void DeactivateSpriteVignette() {
        Transform camT = Camera.main.transform;
        if (camT) {
            GameObject vsp = null;
            // For mobile:
            if (MobilePlatform) {
                vsp = theCalls.GameObjectFind("VignetteSprite");
                if (!vsp)
                    vsp = theCalls.GameObjectFind("VignetteSprite(Clone)");
                if (!vsp)
                    vsp = theCalls.GameObjectFind("VignetteSpriteMobile");
                if (!vsp)
                    vsp = theCalls.GameObjectFind("VignetteSpriteMobile(Clone)");
            }
            else { // For PC platforms:
                vsp = theCalls.GameObjectFind("VignetteSprite");
                if (!vsp)
                    vsp = theCalls.GameObjectFind("VignetteSprite(Clone)");
            }
            if (vsp != null) { 
                vsp.SetActive(false);
            }
        }
    }

    public activeMode GetActiveMode() {
        return theMode;
    }

    public void SetActiveMode(activeMode tm) {
        theMode = tm;
    }

    /// <summary>
    /// Stopping first resets dialogue state; clearing theXQueue makes HintHighlight instantiate new
    /// markers instead of dequeuing ones from before the load.
    /// </summary>
    public void NewLevelLoaded() {
        cameraFOVorSizeBeforeZoom = 0.0f;
        StopDisplayOfAnything();
        theXQueue.Clear();
    }

    public void ActivateSubtitles() {
        subtitlesActive = true;
    }

    public void DeactivateSubtitles() {
        subtitlesActive = false;
    }
    
    // Things that get initialized that are specific to this particular game
	void Awake () {
        // Recorded first so ResetInventory works even if the lookups below fail.
        lastGUI = this;

        // All service references are components of the one object tagged PersistentTag; if it is
        // absent they stay null and the persist call below fails.
        GameObject thePersistence = GameObject.FindGameObjectWithTag("PersistentTag");
		if (thePersistence != null) {
			persist = thePersistence.GetComponent<PersistentScript>();
            if (persist != null) {
				// When an inventory item is stored as active, the cursor is set to the plain one
				// at startup.
				if (!persist.GetActiveInventory().Equals(string.Empty)) {
					ChangeToRegularCursor ();
				}
                dialogueMO = persist.GetComponent<MoveObject>();
            }
			theInventoryOfGameObjects = thePersistence.GetComponent<Inventory>();
			theParser = thePersistence.GetComponent<AGSParser>();
            soundEffects = thePersistence.GetComponent<EffectsPlayer>();
            videoEffects = thePersistence.GetComponent<VideoPlayer>();
            events = thePersistence.GetComponent<BackgroundEventsClass>();
            theCalls = thePersistence.GetComponent<FunctionCalls>();
		}

        // The line timer starts at the 2.5 s default.
        displayTime = 2.5f;
		timerForGui = displayTime;

		previousActiveSentence = -1;

		// Only speeds strictly between 0.01 and 11 are taken; anything else leaves timeScaler at
		// 1. With 1.5, a 3.3 s line lasts 4.95 s.
		float talkingSpeed = persist.GetTalkingSpeed();
		if (talkingSpeed > 0.01f && talkingSpeed < 11.0f)
		    timeScaler = talkingSpeed;
        // Are we on a mobile platform?
        TouchPlatform = PersistentScript.TouchPlatform;
        // Both flags are copied from PersistentScript once here and later steer mouseovers,
        // vignette choice and inventory lock handling.
        MobilePlatform = PersistentScript.MobilePlatform;
    }

    // Change the mouse cursor texture
	public void ChangeCursorTexture(Texture2D cursorTexture, Vector2 hotSpot) {
        // Does nothing for a null texture. A hotspot with both components at most 1 is read as a
        // fraction of the texture size, otherwise as pixels: (0.5, 0.5) on 64×64 gives (32, 32),
        // while (64, 32) is used as is.
        if (cursorTexture != null) {
            if (hotSpot.x <= 1.0f && hotSpot.y <= 1.0f)
                hotSpot = new Vector2(hotSpot.x * cursorTexture.width, hotSpot.y * cursorTexture.height);
            // Software mode draws the cursor in the game's rendering, and the texture is then
            // remembered in lastTexture.
            Cursor.SetCursor(cursorTexture, hotSpot, CursorMode.ForceSoftware);
            lastTexture = cursorTexture;
        }
    }

    // Multiple functions to change the cursor back and forth:
    public static void ResetCursor() {
        // Static reset of every cursor flag to the plain, visible, active state, also clearing the
        // stored active inventory item.
        Cursor.visible = true; // first things first: make the mouse pointer visible
        isRegularCursor = true;
        isGlowingCursor = false;
        isHiddenCursor = false;
        isSwitchedOffCursor = false;
        isActiveCursor = true;
        isExitCursor = false;
        // The held item is cleared both in saved prefs and in PersistentScript's static fields, so
        // no item stays selected after the reset.
        NCPlayerPrefs.SetString("ActiveInventory", string.Empty);
        PersistentScript.activeInventorySet = false;
        PersistentScript.activeInventory = string.Empty;
		// A null texture restores the system cursor; halfVec is the pixel hotspot.
		Cursor.SetCursor(null, halfVec, CursorMode.ForceSoftware);
    }

    // Change the cursor back to the plain one
    public void ChangeToRegularCursor() {
        // When the mouse pointer is not active, the item preview in NCGUI is cleared instead; the
        // second check reads the flag again after that call and returns unless it has become
        // active.
        bool needsGUIOperation = !BackgroundEventsClass.MousePointerCurrentlyActive;
		if (needsGUIOperation) {
			NCGUI.ClearItemPreview();
			if (!BackgroundEventsClass.MousePointerCurrentlyActive)
				return;
		}
		Cursor.visible = true;
        currentCursorName = string.Empty;
        currentCursorTexture = null;
		// Regular cursor state: no item name, regular and not glowing, visible and active.
		ChangeCursorTexture (RegularCursor, half);
        isRegularCursor = true;
        isGlowingCursor = false;
        isHiddenCursor = false;
        isSwitchedOffCursor = false;
        isActiveCursor = true;
        isExitCursor = false;
        // Cleared after ChangeCursorTexture set it, so PointToObject(null) falls back to this
        // method rather than to a stale texture.
        lastTexture = null;
    }

    /// <summary>
    /// Looks up theCalls on this GameObject if unset, reads MovieActive from the room's
    /// BackgroundClassInteractive, and skips the cursor change while a movie plays.
    /// </summary>
    public void ChangeToRegularCursorIfNotMovieActive() { // Used for the tutorial
        bool isMoviePlaying = false;
        if (!theCalls)
            theCalls = gameObject.GetComponent<FunctionCalls>();
        if (theCalls) {
            // The component is searched directly first, then through the background object.
            BackgroundClassInteractive BgCI = theCalls.FindBackgroundClassInteractive();
            if (!BgCI) {
                GameObject bo = theCalls.FindBackgroundObject();
                if (bo)
                    isMoviePlaying = bo.GetComponent<BackgroundClassInteractive>().MovieActive;
            }
            else
                isMoviePlaying = BgCI.MovieActive;
        }
        if (!isMoviePlaying)
            ChangeToRegularCursor();
    }

    // Change to the regular glowing cursor
    public void ChangeToRegularGlowingCursor() {
        // Same flow as ChangeToRegularCursor but with RegularGlowingCursor and isGlowingCursor set
        // to true.
        bool needsGUIOperation = !BackgroundEventsClass.MousePointerCurrentlyActive;
		if (needsGUIOperation) {
			NCGUI.ClearItemPreview();
			if (!BackgroundEventsClass.MousePointerCurrentlyActive)
				return;
		}
		Cursor.visible = true;
        currentCursorName = string.Empty;
        currentCursorTexture = null;
		ChangeCursorTexture (RegularGlowingCursor, half);
        isRegularCursor = true;
        isGlowingCursor = true;
        isHiddenCursor = false;
        isSwitchedOffCursor = false;
        isActiveCursor = true;
        isExitCursor = false;
        lastTexture = null;
    }
    
    // Set the cursor into a mode representing that a certain action is not possible at the moment
    public void MakeCursorInactive() {
        // The nested check repeats the same condition, so the method returns whenever the pointer
        // is not active.
        bool needsGUIOperation = !BackgroundEventsClass.MousePointerCurrentlyActive;
        if (needsGUIOperation) {
            if (!BackgroundEventsClass.MousePointerCurrentlyActive)
                return;
        }
        // Only visibility and activity flags change; isRegularCursor and isGlowingCursor stay, so
        // ShowCursor can rebuild the previous cursor.
        Cursor.visible = true;
        isHiddenCursor = false;
        isSwitchedOffCursor = false;
        isActiveCursor = false;
		ChangeCursorTexture(InactiveCursor, half);
    }

    /// <summary>
    /// Keeps the system cursor visible but draws InvisibleCursorTexture; MakeCursorSwitchedOff
    /// instead hides the system cursor.
    /// </summary>
    public void MakeCursorInvisible() {
        Cursor.visible = true;
        ChangeCursorTexture(InvisibleCursorTexture, half);
        isHiddenCursor = true;
        isSwitchedOffCursor = false;
    }

    // Hide the cursor completely
    public void MakeCursorSwitchedOff() {
        // MakeCursorGlow and MakeCursorUnGlow do nothing until MakeCursorSwitchedOn or ShowCursor
        // clears the flag.
        Cursor.visible = false;
        isSwitchedOffCursor = true;
    }

    public void MakeCursorSwitchedOn() {
        Cursor.visible = true;
        isSwitchedOffCursor = false;
    }
    
    // Show the cursor again, depending on what mode we are in at the moment
    public void ShowCursorIfNotBlocked() {
        // Prefers the instance's BackgroundEventsClass for the block state and uses the static
        // TouchIsBlocked when events is not set.
        bool blocked = false;
        if (events) {
            blocked = events.GetBlockTouchEventsForScript();
        }
        else {
            blocked = BackgroundEventsClass.TouchIsBlocked();
        }
        if (!blocked) {
            ShowCursor();
        }
    }

    /// <summary>
    /// Rebuilds the cursor from the stored flags. Without an active mouse pointer it shows
    /// InvisibleCursorTexture and stops there; otherwise it restores the plain or glowing cursor,
    /// or the item cursor.
    /// </summary>
    public void ShowCursor() {
        bool needsGUIOperation = !BackgroundEventsClass.MousePointerCurrentlyActive;
        if (needsGUIOperation) {
            Cursor.visible = true;
            MakeCursorInvisible();
        }

        if (!BackgroundEventsClass.MousePointerCurrentlyActive)
            return;

        Cursor.visible = true;
        if (isRegularCursor && !isGlowingCursor) {
            ChangeToRegularCursor();
        }
        else if (isRegularCursor && isGlowingCursor) {
            ChangeToRegularGlowingCursor();
        }
        else {
            // An item cursor is re-applied only when a name and texture are stored and the
            // persisted active item still has that name.
            if (currentCursorName.Equals(string.Empty) || currentCursorTexture == null || !persist.GetActiveInventory().Equals(currentCursorName)) {
                if (isRegularCursor && !isGlowingCursor)
                    ChangeToRegularCursor();
                else if (isRegularCursor && isGlowingCursor)
                    ChangeToRegularGlowingCursor();
            }
            else {
                SetCursorWithObjectName(currentCursorName, isGlowingCursor);
            }
        }
        // Reached only with an active pointer; the cursor counts as shown and active again.
        isHiddenCursor = false;
        isSwitchedOffCursor = false;
        isActiveCursor = true;
    }

    // If the inventory item was selected, then change the mouse cursor into that one
	public void SetCursorWithObjectName(string ic, bool glow) { 
        // Puts the item's cursor texture, plain or glowing, on the mouse. Without an active mouse
        // pointer the item's sprite is shown as NCGUI's item preview instead.
        bool needsGUIOperation = !BackgroundEventsClass.MousePointerCurrentlyActive;
        if (needsGUIOperation) {
            NCGUI.SetItemPreview(GetSpriteTexture(ic));
            if (!BackgroundEventsClass.MousePointerCurrentlyActive)
                return;
        }
            
        // GetGlowCursor and GetRegularCursor return null when the item or its script is missing.
        Texture2D ct = null;
        if (glow) {
			ct = GetGlowCursor(ic);
		}
		else {
			ct = GetRegularCursor(ic);
		}
		// With no texture found, nothing changes, including the flags and currentCursorName.
		if (ct != null) {
			ChangeCursorTexture(ct, half);
            currentCursorName = ic;
            isRegularCursor = false;
            isGlowingCursor = glow;
            isHiddenCursor = false;
            isSwitchedOffCursor = false;
            isActiveCursor = true;
        }
	}
    // Functions used for the overlay help and fine-tuning of exits
    public void SetPointerLeft() { 
        // Drops any held item first. The hotspot is the left edge at mid-height; it is not scaled
        // as a fraction once half the height exceeds 1, so a 64-pixel-high texture gets (0, 32).
        theCalls.ResetActiveItemInInventory();
        ChangeCursorTexture(HandLeftCursor, new Vector2(0.0f, HandLeftCursor.height / 2.0f));
    }

    /// <summary>
    /// Same as SetPointerLeft but with the hotspot on the right edge at mid-height.
    /// </summary>
    public void SetPointerRight() {
        theCalls.ResetActiveItemInInventory();
        ChangeCursorTexture(HandRightCursor, new Vector2(HandRightCursor.width, HandRightCursor.height / 2.0f));
    }

    /// <summary>
    /// Turns on exit pointing only for an object with ObjectInteractive, when nothing is blocked,
    /// the plain cursor is up and the object is not ExitClicked. Any other non-null object just
    /// turns exit pointing off; null also restores the cursor.
    /// </summary>
    public void PointToObject(GameObject toPointTo) {
        if (toPointTo != null && !BackgroundEventsClass.AnythingIsBlocked() && isRegularCursor) {
            ExitsOI = toPointTo.GetComponent<ObjectInteractive>();
            if (ExitsOI) {
                if (ExitClicked == null || !ExitClicked.Equals(toPointTo.name)) {
                    Vector3 obc = theCalls.GetObjectsCenter(toPointTo);
                    // GetObjectsCenter returning zero is treated as having no centre, so the
                    // transform position is used.
                    if (obc == Vector3.zero)
                        obc = toPointTo.transform.position;
                    ExitToPointTo = new Vector2(obc.x, obc.y);
                    isExitCursor = true;
                    return;
                }
            }
            isExitCursor = false;
        }
        // We don't have an object to point to (we've been not hovering over an exit for the last frame) so reset to regular
        else if (toPointTo == null) {
            isExitCursor = false;
            // Restores the last texture set through ChangeCursorTexture, or the plain cursor if it
            // was cleared.
            if (lastTexture) {
                ChangeCursorTexture(lastTexture, half);
            }
            else {
                ChangeToRegularCursor();
            }
        }
    }

    // Point with the cursor to an angle
    public void ChangeExitPointerToVector(Vector2 dir) {

        // Needs ExitsOI, stored by PointToObject, and picks a hand texture from the z angle of its
        // ExitVector.
        if (ExitsOI == null) {
            return;
        }

        Texture2D whichTexture = null;
        float dirAngleZ = ExitsOI.ExitVector.z;

        // Angle bands in degrees: above 150 and below 210 down, to 240 right-down, to 300 right,
        // to 330 right-up, from 330 up; below 30 up, to 60 left-up, to 120 left, and 120 up to 150
        // left-down. For example 270 → HandRightCursor, exactly 150 → HandLeftDownCursor.
        if (dirAngleZ > 150.0f) {
            if (dirAngleZ < 210.0f) {
                whichTexture = HandDownCursor;
            }
            else if (dirAngleZ < 240.0f) {
                whichTexture = HandRightDownCursor;
            }
            else if (dirAngleZ < 300.0f) {
                whichTexture = HandRightCursor;
            }
            else if (dirAngleZ < 330.0f) {
                whichTexture = HandRightUpCursor;
            }
            else {
                whichTexture = HandUpCursor;
            }
        }
        else if (dirAngleZ < 30.0f) {
            whichTexture = HandUpCursor;
        }
        else if (dirAngleZ < 60.0f) {
            whichTexture = HandLeftUpCursor;
        }
        else if (dirAngleZ < 120.0f) {
            whichTexture = HandLeftCursor;
        }
        else {
            whichTexture = HandLeftDownCursor;
        }

        // A cursor field left unassigned in the Inspector leaves the current cursor unchanged.
        if (whichTexture == null)
            return;

        if (!BackgroundEventsClass.MousePointerCurrentlyActive)
            return;

        // The texture goes straight to Cursor.SetCursor with the pixel hotspot halfVec, so
        // lastTexture is not updated and PointToObject(null) later restores the cursor from before
        // exit pointing.
        Cursor.SetCursor(whichTexture, new Vector2(halfVec.x, halfVec.y), CursorMode.ForceSoftware);
    }

    // Return the glow texture of an object in the persistent Inventory
	public Texture2D GetGlowCursor(string objectName) {
        // Looks up the item in the persistent Inventory; null when it is not held or has no
        // GeneralInventoryScript. GetRegularCursor and GetSpriteTexture follow the same pattern.
        GameObject stor = theInventoryOfGameObjects.GetObjectInInventory(objectName);
		if (stor) {
            GeneralInventoryScript inv = stor.GetComponent<GeneralInventoryScript>();
            if (inv)
                return inv.GetGlow();
		}
        return null;
	}

    // Return the regular cursor texture of an object in the persistent Inventory
    public Texture2D GetRegularCursor(string objectName) {
        GameObject stor = theInventoryOfGameObjects.GetObjectInInventory(objectName);
		if (stor) {
            GeneralInventoryScript inv = stor.GetComponent<GeneralInventoryScript>();
            if (inv)
                return inv.GetCursor();
		}
        return null;
	}

    // Return the sprite texture of an object in the persistent Inventory
    public Sprite GetSpriteTexture(string objectName) {
		GameObject stor = theInventoryOfGameObjects.GetObjectInInventory(objectName);
		if (stor) {
			GeneralInventoryScript inv = stor.GetComponent<GeneralInventoryScript>();
			if (inv)
				return inv.GetTexture();
		}
		return null;
	}

    // Make the cursor glow
    public void MakeCursorGlow() {
        // No effect while the cursor is hidden, switched off or inactive, or already glowing. An
        // item cursor swaps to the item's glow texture; the plain cursor uses
        // ChangeToRegularGlowingCursor.
        if (isHiddenCursor || isSwitchedOffCursor || !isActiveCursor)
            return;
        if (!isGlowingCursor) {
            if (!isRegularCursor) {
                Texture2D glowTexture = GetGlowCursor(currentCursorName);
                if (glowTexture != null)
                    ChangeCursorTexture(glowTexture, half);
            }
			else if (RegularGlowingCursor != null) {
                ChangeToRegularGlowingCursor();
			}
            // Set even when no glow texture was found, so a later MakeCursorUnGlow still swaps
            // back.
            isGlowingCursor = true;
        }
    }

    // Make the cursor non-glowing
    public void MakeCursorUnGlow() {
        // Reverse of MakeCursorGlow: an item cursor returns to the item's plain texture, and the
        // glowing plain cursor to the regular one.
        if (isHiddenCursor || isSwitchedOffCursor || !isActiveCursor)
            return;
        if (isGlowingCursor) {
            if (!isRegularCursor) {
                Texture2D glowTexture = GetRegularCursor(currentCursorName);
                if (glowTexture != null)
                    ChangeCursorTexture(glowTexture, half);
            }
            else {
                ChangeToRegularCursor();
            }
            isGlowingCursor = false;
        }
    }

	/// <summary>
	/// Rebuilds the name→texture map that NCGUI.PopInventory shows. It takes the SpriteRenderer
	/// sprite's texture, else the Renderer's shared material main texture, and skips items with
	/// neither.
	/// </summary>
	public void DisplayInventory(Dictionary<string, GameObject> theObjects) {
		// When the map is null it is only recreated empty; the given objects are not added on that
		// call.
		if (theInventory != null) {
			theInventory.Clear();
			var keys = theObjects.Keys;
			foreach (string k in keys) {
				GameObject v = theObjects[k];
                if (v != null) {
                    SpriteRenderer sr = v.GetComponent<SpriteRenderer>();
                    Texture2D inclSprite = null;
                    if (sr != null) {
                        Sprite sp = sr.sprite;
                        if (sp)
                            inclSprite = sp.texture;
                    }
                    // Keys come from a dictionary and the map was just cleared, so Add cannot meet
                    // a duplicate key.
                    if (inclSprite != null) {
                        theInventory.Add(k, inclSprite);
                    }
                    else {
                        Renderer r = v.GetComponent<Renderer>();
                        if (r) {
                            inclSprite = (Texture2D)r.sharedMaterial.mainTexture;
                            if (inclSprite != null) {
                                theInventory.Add(k, inclSprite);
                            }
                        }
                    }
                }
			}
		}
		else {
			theInventory = new Dictionary<string, Texture2D>();
		}
	}

	public void HideInventory() {
		// The mode is reset only if it is Inventory, so a dialogue or choice in progress keeps its
		// mode.
		if (theMode == activeMode.Inventory)
			theMode = activeMode.Nothing;
        // The inventory panel is hidden through the NCGUI component on the object named
        // "NCootalotGUI", when found.
        GameObject ncgui = theCalls.GameObjectFind("NCootalotGUI");
        if (ncgui) {
            NCGUI guiscript = ncgui.GetComponent<NCGUI>();
            if (guiscript != null) {
                guiscript.HideInventoryNow();
            }
        }
	}

	internal static void ResetInventory() {
        // Static so other code can clear the texture map of the last awakened Gui.
        if (lastGUI && lastGUI.theInventory != null) {
			lastGUI.theInventory.Clear();
		}
	}
    
    // Show the tutorial note, telling the player what to do
    public void DisplayTutorialNote(string noteToDisplay) {
        TutorialManager.ShowTutorial(noteToDisplay);
    }
    
    // Hide the tutorial note
    public void HideTutorialNote() {
        NCGUI.HideTutorialNote();
    }
    
    // Display the mouseover in the GUI
    public void DisplayMouseOver(string mouseOver) {
		// Mouseovers are shown only on non-touch platforms and while DeactivateMouseovers has not
		// been called.
		if (!TouchPlatform && !deactivateMouseovers) {
			NCGUI.SetMouseOverString(mouseOver);
		}
	}

	// Deactivate mouse overs via script
	public void DeactivateMouseovers() {
		deactivateMouseovers = true;
	}

	// Activate mouse overs via script
	public void ActivateMouseovers() {
		deactivateMouseovers = false;
	}

	// Remove the MouseOver from the GUI
	public void DisableMouseOver()  {
		NCGUI.SetEmptyMouseOverString();
	}

    // Show and play a video
    public void ShowVideo(string videoName) {
        // MovieActive is set on the room's BackgroundClassInteractive before playback, so
        // ChangeToRegularCursorIfNotMovieActive leaves the cursor alone during the video.
        if (theCalls) {
            BackgroundClassInteractive BgCI = theCalls.FindBackgroundClassInteractive();
            if (!BgCI) {
                GameObject bo = theCalls.FindBackgroundObject();
                if (bo)
                    bo.GetComponent<BackgroundClassInteractive>().MovieActive = true;
            }
            else {
                BgCI.MovieActive = true;
            }
        }
        else {
            // theCalls is null in this branch, so it is looked up from the persistent object first.
            GameObject thePersistence = GameObject.FindGameObjectWithTag("PersistentTag");
            if (thePersistence != null)
                theCalls = thePersistence.GetComponent<FunctionCalls>();
            GameObject bo = theCalls != null ? theCalls.FindBackgroundObject() : null;
            if (bo)
                bo.GetComponent<BackgroundClassInteractive>().MovieActive = true;
        }
        // videoEffects comes from the persistent object in Awake.
        videoEffects.PlayMovie(videoName);
    }
    
    // Calculate the amount of time displayed before the next sentence is displayed
    public float TimeForSentence(int index, string textItself, bool activate) { // if we want to show subtitles, enter 'true' as last var
        // Converts the sheet index to the text ID used for audio lookup, then delegates.
        string idOfText = theCalls.GetIDForIndexInSheet(index);
        return TimeForSentence(idOfText, textItself, activate);
    }
    
    // Calculate the amount of time displayed before the next sentence is displayed
    public float TimeForSentence(string idOfText, string textItself, bool activate) { // if we want to show subtitles, enter 'true' as last var
        // Line duration: audio length when there is one, else 2 s per 30 characters for long text
        // or displayTime, plus padding, minus any pending shortening, times timeScaler. Example
        // without audio, 45 characters, scaler 1: 2 × 45/30 = 3.0, +0.3 = 3.3 s.
        float calcdTime = 0;
        float soundfileLength;
        // activate picks which GetSoundLength overload is called; the other overloads pass true.
        if (!activate)
            soundfileLength = soundEffects.GetSoundLength(idOfText, false, false);
        else
            soundfileLength = soundEffects.GetSoundLength(idOfText);
        // Lengths up to 0.01 s count as no audio.
        if (soundfileLength > 0.01f) {
            calcdTime = soundfileLength;
            timeByAudio = true;
        }
        else {
            // The length test reads the current activeSentenceToDisplay, while the duration below
            // is computed from textItself.
            if (activeSentenceToDisplay.Value.Length > 30.0f) {
                calcdTime = 2.0f * ((float)textItself.Length / 30.0f);
                timeByAudio = true;
            }
            else {
                calcdTime = displayTime;
            }
        }

        // Short durations get more padding: 0.5 → 1.25, 0.8 → 1.3, 2.0 → 2.3.
        if (calcdTime < 0.75f)
            calcdTime += 0.75f;
        else if (calcdTime < 1.0f)
            calcdTime += 0.5f;
        else
            calcdTime += 0.3f;

        // One-shot: a 3.3 s line shortened by 1.0 becomes 2.3 s; shortened by 5 it becomes 0.01 s.
        // The flag is then cleared.
        if (shortenNextTimer) {
            if (Math.Abs(shortenNextTimerByValue) < calcdTime) { // if we've got enough left for at least 0.01s displaytime
                calcdTime = calcdTime - Math.Abs(shortenNextTimerByValue);
            }
            else { // if not, the closest thing we get to immediate displaying
                calcdTime = 0.01f;
            }
            shortenNextTimer = false;
        }

        // apply the universal talk speed coefficient if necessary
        if (timeScaler < 0.99f || timeScaler > 1.01f) {
            // Values within 0.99–1.01 are treated as 1 and skip the multiplication.
            calcdTime *= timeScaler;
        }

        return calcdTime;
    }
    
    // Calculate the amount of time displayed before the next sentence is displayed - with subtitles
    public float TimeForSentence(int index, string textItself) { // if we want to show subtitles, enter 'true' as last var
        return TimeForSentence(index, textItself, true);
    }

    // Calculate the amount of time displayed before the next sentence is displayed - with subtitles
    public float TimeForSentence(string idOfText, string textItself) { // if we want to show subtitles, enter 'true' as last var
        return TimeForSentence(idOfText, textItself, true);
    }
    
    // Add time until the next sentence is displayed
    public void AddTimeToTimer(float additionalTime) {
        // Only extends a line that is still running; a zero timer stays zero.
        if (timerForGui > 0.0f)
            timerForGui += additionalTime;
    }
    
    // Subtract time until the next sentence is displayed
    public void SubtractTimeFromTimer(float subTime) {
        // Does not touch the running timer; it shortens the next TimeForSentence result.
        // Magnitudes up to 0.01 are ignored, and a later call replaces an earlier one.
        if (Math.Abs(subTime) > 0.01f) {
            shortenNextTimer = true;
            shortenNextTimerByValue = Math.Abs(subTime);
        }
    }
    // Activate the script question mark-looking hint
    public void HintHighlight(Vector2 surrounding) {
        // Shows markers over interactive objects and arrows over exits, near surrounding or
        // everywhere when it is zero. deactivateHints blocks repeats until ClearXs runs, 3 s + 1.2
        // s later.
        if (!deactivateHints) {
            NCGUI.FireOverlayHotspotHints();
            deactivateHints = true;
            // ClearXs sets the list to null, so it is recreated here and filled again by the tag
            // scan below.
            if (toHighlight == null)
                toHighlight = new List<GameObject>();
            if (toHighlight != null) {
                // Tagged objects are collected only when the list is empty.
                if (toHighlight.Count == 0) {
                    GameObject[] IO = GameObject.FindGameObjectsWithTag("InteractiveObjectTag");
                    GameObject[] IO2 = GameObject.FindGameObjectsWithTag("InteractiveObjectAndWalkbehindTag");
                    GameObject[] IO3 = GameObject.FindGameObjectsWithTag("InteractiveObjectNonBlockTag");
                    GameObject[] NPC = GameObject.FindGameObjectsWithTag("NPCTag");
                    GameObject[] NPC2 = GameObject.FindGameObjectsWithTag("NPCandWalkbehindTag");
                    GameObject[] T = GameObject.FindGameObjectsWithTag("TappableTag");
                    if (IO.Length > 0)
                        toHighlight.AddRange(IO);
                    if (IO2.Length > 0)
                        toHighlight.AddRange(IO2);
                    if (IO3.Length > 0)
                        toHighlight.AddRange(IO3);
                    if (NPC.Length > 0)
                        toHighlight.AddRange(NPC);
                    if (NPC2.Length > 0)
                        toHighlight.AddRange(NPC2);
                    if (T.Length > 0)
                        toHighlight.AddRange(T);
                }

                foreach (GameObject h in toHighlight) {
                    Vector3 hObc = theCalls.GetObjectsCenter(h);
                    ObjectInteractive hoi = h.GetComponent<ObjectInteractive>();
                    // Objects without a centre, without ObjectInteractive or marked
                    // DontShowHotspot get no marker.
                    if (hObc != Vector3.zero && hoi != null && !hoi.DontShowHotspot) {
                        // 4 world units is the radius around surrounding; Vector2.zero means no
                        // radius limit.
                        if (surrounding == Vector2.zero || Vector2.Distance(surrounding, new Vector2(hObc.x, hObc.y)) < 4.0f) {
                            GameObject theX = null;
                            // Pooled markers from earlier passes are reused before new ones are
                            // instantiated.
                            if (theXQueue.Count == 0) {
                                theX = Instantiate(TheX) as GameObject;
							}
							else
								theX = theXQueue.Dequeue();
							// Each marker starts fully transparent and small, then gets a target
							// of size 0.4 and full opacity with 1.5 passed as the second argument.
							theX.GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
							MoveObject theXMO = theX.GetComponent<MoveObject>();
							theXMO.SetTargetSize(new Vector3(0.1f, 0.1f, 0.01f), true);
							// The marker sits at the object's centre with z 0.01 less than the
							// centre.
							theXMO.SetTargetPosition(new Vector3(hObc.x, hObc.y, hObc.z - 0.01f), true);
							theXMO.MakeVisible();
							theXMO.Unsuspend();
							theXMO.SetTargetSize(new Vector3(0.4f, 0.4f, 0.04f), 1.5f);
							theXMO.SetTargetColor((new Color(1.0f, 1.0f, 1.0f, 1.0f)), 1.5f);
							theXMO.Unsuspend();
                            // Recorded so HideHints can fade it and return it to the pool.
                            theXs.Add(theX);
                        }
                    }
                }

                // Exits are collected again on every call and their arrows are always newly
                // instantiated.
                List<GameObject> toHighlightArrow = new List<GameObject>();

                GameObject[] ET = GameObject.FindGameObjectsWithTag("ExitTag");
                GameObject[] ET2 = GameObject.FindGameObjectsWithTag("RegionAndExitTag");
                GameObject[] ET3 = GameObject.FindGameObjectsWithTag("WalkbehindAndExitTag");

                if (ET.Length > 0)
                    toHighlightArrow.AddRange(ET);
                if (ET3.Length > 0)
                    toHighlightArrow.AddRange(ET3);
                if (ET2.Length > 0)
                    toHighlightArrow.AddRange(ET2);

                foreach (GameObject h in toHighlightArrow) {
                    Vector3 hObc = theCalls.GetObjectsCenter(h);
                    ObjectInteractive hoi = h.GetComponent<ObjectInteractive>();
                    // Same filter and radius as for the markers.
                    if (hObc != Vector3.zero && hoi != null && !hoi.DontShowHotspot) {
                        if (surrounding == Vector2.zero || Vector2.Distance(surrounding, new Vector2(hObc.x, hObc.y)) < 4.0f) {
                            GameObject theArrow = Instantiate(TheArrowAsHint) as GameObject;
                            theArrow.GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
                            MoveObject theArrowMO = theArrow.GetComponent<MoveObject>();
                            Vector3 objRot = Vector3.zero;
                            if (hoi != null) {
                                objRot = hoi.ExitVector;
                                // An ExitVector with x and y near zero only gives an angle: the
                                // arrow moves 0.5 left when z > 180, else 0.5 right. Otherwise x
                                // and y are a position offset and are zeroed, so the rotation uses
                                // z only; (1, -0.5, 90) puts the arrow at centre + (1, -0.5),
                                // turned 90° about z.
                                if (Math.Abs(objRot.x) < 0.01f && Math.Abs(objRot.y) < 0.01f) {
                                    float objDegree = objRot.z;
                                    if (objDegree > 180.0f) {
                                        hObc.x = hObc.x - 0.5f;
                                    }
                                    else {
                                        hObc.x = hObc.x + 0.5f;
                                    }
                                }
                                else {
                                    hObc.x = hObc.x + objRot.x;
                                    hObc.y = hObc.y + objRot.y;
                                    objRot.x = 0.0f;
                                    objRot.y = 0.0f;
                                }
                            }
                            theArrowMO.SetTargetSize(new Vector3(0.1f, 0.1f, 0.01f), true);
                            theArrowMO.SetTargetPosition(new Vector3(hObc.x, hObc.y, hObc.z - 0.01f), true);
                            // Quaternion.Euler reads the remaining vector as degrees.
                            theArrowMO.SetTargetRotation(Quaternion.Euler(objRot));
                            theArrowMO.MakeVisible();
                            theArrowMO.Unsuspend();
                            theArrowMO.SetTargetSize(new Vector3(0.4f, 0.4f, 0.04f), 1.5f);
                            theArrowMO.SetTargetColor((new Color(1.0f, 1.0f, 1.0f, 1.0f)), 1.5f);
                            theArrowMO.Unsuspend();
                            theArrows.Add(theArrow);
                        }
                    }
                }

                // The hints stay up for 3 s before HideHints starts fading them.
                Invoke("HideHints", 3.0f);
            }
        }
    }
    
    // version without specifying the margin
    public void HintHighlight() {
        // Vector2.zero means every qualifying object is marked.
        HintHighlight(Vector2.zero);
    }

    // Show the gamepad help overlay
    public void ShowGamePadHelp() {
        // Only the ratio itself is made absolute, so every ratio below about 1.383 picks the 4:3
        // overlay: 1.25 → "GamePadHelp43", 16/9 ≈ 1.78 → "GamePadHelp".
        if (Math.Abs(PersistentScript.GetAspectRatio()) - (4.0f/3.0f) < 0.05f) {
            HelpOverlayManager.ShowHelp("GamePadHelp43");
        }
        else {
            HelpOverlayManager.ShowHelp("GamePadHelp");
        }
    }
    
    // Re-enable the hint button
    static void EnableHintButton() {
        NCGUI.EnableHintButton();
    }
    
    // Hide the X again (and display it again).
    void HideHints() {
        // Fades markers and arrows over 0.7, returns markers to theXQueue for reuse, and destroys
        // arrows after 2.2 s; ClearXs follows after 1.2 s.
        foreach (GameObject theX in theXs) {
            if (theX != null) {
                MoveObject theXMO = theX.GetComponent<MoveObject>();
                if (theXMO != null) {
                    theXMO.SetTargetSize(new Vector3(0.01f, 0.01f, 0.001f), 0.7f);
                    theXMO.SetTargetColor((new Color(1.0f, 1.0f, 1.0f, 0.0f)), 0.7f);
                    theXMO.MakeInvisible(false);
                    theXMO.Unsuspend();
                }
                else
                    theX.SetActive(false);
            }
            // The marker is queued whether or not it had a MoveObject, so the next HintHighlight
            // can dequeue it.
            theXQueue.Enqueue(theX);
        }
        foreach (GameObject theArrow in theArrows) {
            if (theArrow != null) {
                MoveObject theArrowMO = theArrow.GetComponent<MoveObject>();
                if (theArrowMO != null) {
                    theArrowMO.SetTargetSize(new Vector3(0.01f, 0.01f, 0.001f), 0.7f);
                    theArrowMO.SetTargetColor((new Color(1.0f, 1.0f, 1.0f, 0.0f)), 0.7f);
                    theArrowMO.MakeInvisible(false);
                    theArrowMO.Unsuspend();
                }
                else
                    theArrow.SetActive(false);
                // Arrows are not pooled; Destroy with a delay lets the fade run first.
                Destroy(theArrow, 2.2f);
            }
        }
        // The lists are emptied later, after the fade has started.
        Invoke("ClearXs", 1.2f);
    }

    // Throw out the Xs
    void ClearXs() {
        // Markers stay alive in theXQueue; nulling toHighlight makes the next HintHighlight scan
        // tags again, which picks up objects added since.
        theXs.Clear();
        theArrows.Clear();
	    deactivateHints = false;
	    toHighlight = null;
    }
    
    void ExecuteAfter() {
        // Runs the pending list only if it is non-empty and its first entry is not what ran last;
        // the bubble is cleared first, and the list is nulled so it runs at most once.
        if (toExecuteAfter != null && toExecuteAfter.Count > 0 && !toExecuteAfter[0].Equals(ExecutingRightNow)) {
            NCGUI.ClearBubbleSpeak();
            ExecutingRightNow = toExecuteAfter[0];
            // The parser receives the whole list.
            theParser.ExecuteList(toExecuteAfter);
            toExecuteAfter = null;
        }
    }

    public static activeMode GetTheModeStatic() {
        return theMode;
    }
    
    // The overall loop updated every frame to see what's happening
    void Update () {
        
        // Inventory input is handled every frame before any timers, even while TimerForWait is
        // running.
        InventoryProc();
        
        // Re-fetches theCalls when it is missing; the local named persist hides the field of the
        // same name only in this block.
        if (theCalls == null) {
            GameObject persist = GameObject.FindGameObjectWithTag("PersistentTag");
            if (persist != null)
                theCalls = persist.GetComponent<FunctionCalls>();
        }

        float sincelts = Time.deltaTime;
        // While TimerForWait runs: a finished line lets it count down; a line with under 1 s left
        // is ended and the wait counts down; a line with 1 s or more cancels the wait. In this
        // branch no dialogue, strings, buttons or choices are processed this frame.
        if (TimerForWait > 0.0f) {
            if (timerForGui <= 0.01f)
                TimerForWait -= sincelts;
            else if (timerForGui < 1.0f) {
                TimerForWait -= sincelts;
                timerForGui = 0;
            }
            else {
                TimerForWait = 0.0f;
            }
        }
        else {
            // Dialogue mode: a skip click ends the line at once, stops its audio and runs its
            // after-scripts; otherwise the timer falls by the frame time and the after-scripts run
            // when it reaches zero.
            if (theMode == activeMode.Dialogue) {
                if (timerForGui > 0.0f) {
                    if (NCGUI.DialogUserClickSkipped()) {
                        timerForGui = 0;
                        soundEffects.StopAudio();
                        if (toExecuteAfter != null && toExecuteAfter.Count > 0) {
                            ExecuteAfter();
                        }
                    }
                    else {
                        timerForGui -= sincelts;
                        if (timerForGui <= 0.0f) {
                            if (toExecuteAfter != null && toExecuteAfter.Count > 0) {
                                ExecuteAfter();
                            }
                        }
                    }
                }
                else {
                    // After the timer ran out, the position moves on; DialogueOrChoice later in
                    // this same frame sees the new index and shows the next line.
                    if (displaying) {
                        activeDialoguePosition++;
                        // When the duration came from audio or long text the timer is not reset
                        // here.
                        if(!timeByAudio)
                            timerForGui = displayTime;
                    }
                }
            }
            else if (theMode == activeMode.String && !activeSentenceToDisplay.Value.Equals(string.Empty)) {
                // String mode with a sentence showing: a skip click ends the line, trims the
                // speaker's animation queue by the sentence key, and moves to the next queued
                // string or stops everything.
                if (timerForGui > 0.0f) {
                    if (NCGUI.DialogUserClickSkipped()) {
                        timerForGui = 0;
                        soundEffects.StopAudio();
                        theCalls.CutTimeFromAnimationQueue(activeSentenceToDisplay.Key.ToString());
                        if (toDisplay.Count > 0) {
                            activeSentenceToDisplay = new KeyValuePair<int, string>(0, string.Empty);
                            DisplayString(toDisplay.Dequeue());
                        }
                        else {
                            StopDisplayOfAnything();
                            // On touch platforms the click timer is restarted after the last
                            // string is skipped.
                            if (TouchPlatform)
                                BackgroundEventsClass.TouchPlatformClickTimer();
                        }
                    }
                    else {
                        timerForGui -= sincelts;
                    }
                }
                else {
                    // When the timer runs out naturally, the next queued string starts or the
                    // display stops.
                    if (toDisplay.Count > 0) {
                        activeSentenceToDisplay = new KeyValuePair<int, string>(0, string.Empty);
                        DisplayString(toDisplay.Dequeue());
                    }
                    else {
                        StopDisplayOfAnything();
                    }
                }
            }

            // NCGUI is told the current mode every frame.
            NCGUI.ObserveMode(theMode);
            
            // If an object has queued display strings, play them, but we are in a scene in which this is not possible (because, e.g., a movie is playing)
            if (theMode != activeMode.String && toDisplay != null && toDisplay.Count > 0) {
				events.BlockTouchEvents = false;
                toDisplay.Clear();
                activeSentenceToDisplay = new KeyValuePair<int, string>(0, string.Empty);
            }
            
            // Watch for hint and help buttons
        	if (NCGUI.CheckButtons()) {
				if (NCGUI.consumeHintClick) {
					HintHighlight();
				}
				if (NCGUI.consumeGamePadHelp) {
					ShowGamePadHelp();
				}
                if (NCGUI.consumeMapClick) {
					NCGUI.LoadAndShowOverlayFromResources("MapOverlay", null);
				}
			}

            // Dialogue mode with lines left goes to DialogueOrChoice; with no lines it switches to
            // Choice when the active chunk has follow-up topics, and stops otherwise.
            if (theMode == activeMode.Dialogue) {
                if (dialogueToDisplay != null && dialogueToDisplay.Count > 0) {
                    DialogueOrChoice();
                }
                else if (thePlan != null) {
                    GetNextTopics();
                    if (nextChoice != null && nextChoice.Count > 0) {
                        theMode = activeMode.Choice;
                        ExecutingRightNow = string.Empty;
                    }
                    else {
                        StopDisplayOfAnything();
                    }
                }
                else {
                    StopDisplayOfAnything();
                }
            }

            // Choice mode blocks touch input. A single option is picked without being shown;
            // several are pushed to NCGUI each frame until the player's choice is ready.
            if (theMode == activeMode.Choice) {
                if (nextChoice != null && nextChoice.Count > 0) {
                    if (!events.BlockTouchEvents) {
                        events.BlockTouchEvents = true;
                    }
                    if (nextChoice.Count == 1) {
                        KeyValuePair<int, string> cts = nextChoice[0];
                        PickDialogue(cts);
                    }
                    else {
                        NCGUI.PopChoice(nextChoice);
                        if (NCGUI.ChoiceReady()) {
                            PickDialogue(NCGUI.ConsumeChoice());
                        }
                    }
                } else {
                    StopDisplayOfAnything();
                }
            }
			else if (theMode == activeMode.String) {
                // With no sentence active, the next queued string starts. Otherwise the bubble is
                // redrawn every frame, and an empty sentence with an empty queue ends the display
                // inside DisplayLineInBubble.
                if (activeSentenceToDisplay.Value.Equals(string.Empty) && toDisplay.Count > 0) {
					DisplayString(toDisplay.Dequeue());
				}
				else {
                    DisplayLineInBubble(activeSentenceToDisplay.Value, talkingRightNow);
					previousActiveSentenceToDisplay = activeSentenceToDisplay;
				}
			}

            // Nothing mode forgets the last string and unblocks touch input.
            if (theMode == activeMode.Nothing) {
                if (!previousActiveSentenceToDisplay.Value.Equals(string.Empty)) {
                    previousActiveSentenceToDisplay = new KeyValuePair<int, string>(0, string.Empty);
                }
                if (events.BlockTouchEvents) {
                    events.BlockTouchEvents = false;
                }
			}
        }
        // Exit pointing is updated every frame but only in Nothing mode with nothing blocked;
        // otherwise it is switched off and the cursor restored.
        if (isExitCursor) { // Handle the pointing to a walk behind exit
            if (theMode == Gui.activeMode.Nothing && !BackgroundEventsClass.AnythingIsBlocked()) {
                // The mouse is projected to world space at depth 22 before the exit centre is
                // subtracted.
                Vector3 ep = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 22.0f));
                ChangeExitPointerToVector(new Vector2(ep.x, ep.y) - ExitToPointTo);
            }
            else {
                PointToObject(null);
            }
        }
    }

    // Handle hovering over and clicking on the inventory
    void InventoryProc() {
        // Acts only when NCGUI reports inventory activity.
        if (!NCGUI.SomethingHappenedInTheInventory())
            return;

        if (NCGUI.ConsumeInventoryRegionHovered()) {
            // Hover uses the Inventory component on this GameObject, not the persistent one, to
            // rebuild the textures NCGUI shows.
            Inventory ownInventory = gameObject.GetComponent<Inventory>();
            DisplayInventory(ownInventory.GetTheInventory());
            NCGUI.PopInventory(theInventory);
        }
        if (NCGUI.ConsumeInventoryClear) {
            theCalls.ResetActiveItemInInventory();
        }
        // Click rules: Control-left or right with an item held drops it; without one, examines the
        // clicked item. Plain left with an item held drops it when clicking the same item, else
        // uses it on the clicked one; with nothing held it picks the item up.
        if (NCGUI.InventoryClicked()) {
            NCGUI.justPickedInventory = true;
            PointerEventData.InputButton clickedButton = NCGUI.InventoryClickedButton();
            string clickedItem = NCGUI.ConsumeInventoryClick();
            string heldItem = persist.GetActiveInventory();
            switch (clickedButton) {
            case PointerEventData.InputButton.Left:
                if (BackgroundEventsClass.ControlPressed) {
                    // Control-click examines the item, or drops the held one
                    if (!string.IsNullOrEmpty(heldItem)) {
                        // Returning also skips the break; the effect is the same.
                        theCalls.ResetActiveItemInInventory();
                        return;
                    }
                    GameObject examined = theInventoryOfGameObjects.GetObjectInInventory(clickedItem);
                    if (examined) {
                        GeneralInventoryScript examinedScript = examined.GetComponent<GeneralInventoryScript>();
                        if (examinedScript)
                            examinedScript.Examine();
                    }
                }
                else if (!string.IsNullOrEmpty(heldItem)) {
                    // Use the held item on the clicked one, or drop it when clicking itself
                    if (clickedItem.Equals(heldItem)) {
                        theCalls.ResetActiveItemInInventory();
                    }
                    else {
                        GameObject target = theInventoryOfGameObjects.GetObjectInInventory(clickedItem);
                        if (target) {
                            GeneralInventoryScript targetScript = target.GetComponent<GeneralInventoryScript>();
                            if (targetScript)
                                targetScript.InteractInventory(heldItem);
                        }
                    }
                }
                else if (theInventoryOfGameObjects.ObjectIsInInventory(clickedItem)) {
                    // Pick the clicked item up as the cursor
                    persist.SetActiveInventory(clickedItem);
                    // The item is stored as active, put on the cursor, and its Interact is called.
                    SetCursorWithObjectName(clickedItem, false);
                    GameObject picked = theInventoryOfGameObjects.GetObjectInInventory(clickedItem);
                    if (picked) {
                        GeneralInventoryScript pickedScript = picked.GetComponent<GeneralInventoryScript>();
                        if (pickedScript)
                            pickedScript.Interact();
                    }
                    // The pull-tab lock is cleared on touch platforms always, elsewhere only when
                    // a gamepad is active.
                    if (!TouchPlatform) {
                        if (NCConsoleInputModule.GamePadActive())
                            NCGUIPullTabPanel.ClearLockStatic();
                    }
                    else {
                        NCGUIPullTabPanel.ClearLockStatic();
                    }
                }
                break;
            case PointerEventData.InputButton.Right:
                // Right-click examines the item, or drops the held one
                if (!string.IsNullOrEmpty(heldItem)) {
                    theCalls.ResetActiveItemInInventory();
                    return;
                }
                GameObject looked = theInventoryOfGameObjects.GetObjectInInventory(clickedItem);
                if (looked) {
                    GeneralInventoryScript lookedScript = looked.GetComponent<GeneralInventoryScript>();
                    if (lookedScript)
                        lookedScript.Examine();
                }
                break;
            }
        }
    }
    
    // Display a verbatim string of dialog (not in a stored dialog table) in the speech bubble without subs and mouth animations
    public void DisplayStrings(List<KeyValuePair<int, string>> theStrings) {
        // Plays a list of strings in String mode. The first entry is started here without
        // DisplayString, so no after-scripts, side update or SwitchTalker run for it. theStrings
        // must hold at least one entry, since Dequeue on an empty queue throws.
        toDisplay.Clear();
        soundEffects.StopAudio();
        foreach (KeyValuePair<int, string> k in theStrings)
            toDisplay.Enqueue(k);
        activeSentenceToDisplay = toDisplay.Dequeue();
		// Index → sheet ID drives both the duration and the audio clip.
		string id = theCalls.GetIDForIndexInSheet(activeSentenceToDisplay.Key);
		timerForGui = TimeForSentence(id, activeSentenceToDisplay.Value);
		soundEffects.PlaySound(id);

        // Update takes over from here, playing the rest of the queue.
        theMode = activeMode.String;
		
		// The speech anchor dialogueMO goes above Nelly when she is visible: at y = 2 with size y
		// 0.4 it lands at y = 4. Otherwise it goes to the camera position.
		if (nellyMover == null) {
			nellyMover = theCalls.GetNellyMover();
		}
		if (nellyMover != null && nellyMover.GetVisible()) {
            Vector3 nmPos = nellyMover.GetPosition();
            nmPos.y += nellyMover.GetSize().y * 5.0f;
			dialogueMO.SetTargetPosition(nmPos, true);
			dialogueMO.Unsuspend();
		}
		else {
			dialogueMO.SetTargetPosition(Camera.main.transform.position, true);
			dialogueMO.Unsuspend();
		}
        
        // Nelly's picker is set to the Talk animation for the whole string sequence.
        if (nellysPicker == null) {
			nellysPicker = theCalls.GetNellyPicker();
		}
		if (nellysPicker != null) {
			nellysPicker.ChangeAnimationState(AnimationPicker.AnimState.Talk);
		}

    }

    // Display the next sentence
    public void DisplayString(KeyValuePair<int, string> theString) {
        // The speaker name comes from the same sheet row as the text.
        string theSpeaker = theCalls.GetSpeakerForIndexInSheet(theString.Key);
        DisplayString(theString, theSpeaker);
    }

    /// <summary>
    /// Starts one string in String mode: runs the previous line's after-scripts, stops audio, times
    /// and plays the new line, moves the speech anchor, and switches the talker when the speaker
    /// changed.
    /// </summary>
    public void DisplayString(KeyValuePair<int, string> theString, string speaker) {

        if (toExecuteAfter != null && toExecuteAfter.Count > 0) {
            ExecuteAfter();
        }

        soundEffects.StopAudio();
        previousActiveSentenceToDisplay = activeSentenceToDisplay;
        activeSentenceToDisplay = theString;

        // The ID is looked up once and used for both duration and audio.
        string theID = theCalls.GetIDForIndexInSheet(activeSentenceToDisplay.Key);

        // Nelly's side is refreshed before the line is timed and drawn.
        SetNellysActiveSide();

        timerForGui = TimeForSentence(theID, activeSentenceToDisplay.Value);
        soundEffects.PlaySound(theID);

        theMode = activeMode.String;

		if (nellyMover == null) {
			nellyMover = theCalls.GetNellyMover();
		}
		if (nellyMover != null && nellyMover.GetVisible()) {
            Vector3 nmPos = nellyMover.GetPosition();
            nmPos.y += nellyMover.GetSize().y * 5.0f;
			dialogueMO.SetTargetPosition(nmPos, true);
			dialogueMO.Unsuspend();
		}
		else {
			dialogueMO.SetTargetPosition(Camera.main.transform.position, true);
			dialogueMO.Unsuspend();
		}
        // See whether we are talking with a different speaker now
        if (talkingRightNow != null) {
            // SwitchTalker also stores the new speaker in talkingRightNow.
            if (!talkingRightNow.Equals(speaker)) {
                SwitchTalker(talkingRightNow, speaker, theString.Value);
            }
        }
        else {
            SwitchTalker(null, speaker, theString.Value);
            talkingRightNow = speaker;
        }
    }
	
	// Display a whole dialogue plan (the 'main' event, so to speak)
    public void DisplayTheDialogue(DialoguePlan thePlan, int chunkNo) {
        // These overloads default the chunk to 0 and the wait flag to false.
        DisplayTheDialogue(thePlan, chunkNo, false);
    }

    // Display a whole dialogue plan (the 'main' event, so to speak)
    public void DisplayTheDialogue(DialoguePlan thePlan) {
        DisplayTheDialogue(thePlan, 0, false);
    }
	
    // Display a whole dialogue plan (the 'main' event, so to speak)
    public void DisplayTheDialogue(DialoguePlan thePlan, bool wait) {
		DisplayTheDialogue(thePlan, 0, wait);
    }
	
    // Display a whole dialogue plan (the 'main' event, so to speak)
    public void DisplayTheDialogue(DialoguePlan theNewPlan, int chunkNo, bool wait) {
        // Starts a dialogue plan. It runs pending after-scripts, stops a line in progress, picks
        // the chunk to play from the plan's start topics, and switches to Dialogue or Choice mode,
        // or only arms waiting when wait is true.
        bool playNext = false;
        activeDialoguePosition = 0;
        if (toExecuteAfter != null && toExecuteAfter.Count > 0) {
            ExecuteAfter();
        }
        if (displaying) {
            StopTalkingVisualAndAudio();
            theMode = activeMode.Nothing;
        }
        // The old plan is kept so the line-is-new checks notice the plan change.
        if (thePlan != null)
            thePreviousPlan = thePlan;
        thePlan = theNewPlan;
        List<int> entryStates = thePlan.GetStartTopicsForDialogue();
        bool shouldPlayChunk = false;
        // Chunk rules: play chunkNo if it is a start topic or there are none; chunk 0 becomes 1
        // when 1 is a start topic. Otherwise an existing chunkNo is played for the "character"
        // script or chunkNo > 1; a single start topic is played instead; several start topics go
        // straight to a choice. Example: start topics {2, 5} with chunkNo 0 and another script
        // give a choice.
        if (entryStates.Contains(chunkNo))
            shouldPlayChunk = true;
        if (entryStates.Count == 0)
            shouldPlayChunk = true;
        if (!shouldPlayChunk && chunkNo == 0 && entryStates.Contains(1)) {
			chunkNo = 1;
			shouldPlayChunk = true;
		}
        if (shouldPlayChunk) {
            dialogueToDisplay = thePlan.GetStringsOfChunk(chunkNo);
            int dneschunks = thePlan.TheChunks.Count;
            // Empty chunks are skipped upwards, stopping at TheChunks.Count − 1: with 5 chunks and
            // chunk 2 empty, 3 and then 4 are tried.
            while (dialogueToDisplay == null && chunkNo < dneschunks - 1) {
                dialogueToDisplay = thePlan.GetStringsOfChunk(++chunkNo);
            }
        }
        else if (thePlan.ScriptName.Equals("character") || chunkNo > 1) {
            if (thePlan.TheChunks.ContainsKey(chunkNo)) {
                shouldPlayChunk = true;
                dialogueToDisplay = thePlan.GetStringsOfChunk(chunkNo);
            }
        }
        else if (entryStates.Count == 1) {
            int ternaryEntryState = entryStates[0];
            if (thePlan.TheChunks.ContainsKey(ternaryEntryState)) {
                dialogueToDisplay = thePlan.GetStringsOfChunk(ternaryEntryState);
                chunkNo = ternaryEntryState;
                shouldPlayChunk = true;
            }
        }
        else if (entryStates.Count > 1) {
            playNext = true;
        }
        // The plain cursor is always restored when a dialogue starts, whether or not anything
        // plays.
        ChangeToRegularCursor();
        // Only a chunk with lines starts a spoken dialogue; otherwise only the
        // several-start-topics case does anything.
        if (shouldPlayChunk && dialogueToDisplay != null && dialogueToDisplay.Count > 0) {
            bool forceChoice = false;
            activeChunkNo = chunkNo;
            String newNelly = dialogueToDisplay[0].Speaker;
            if (!String.IsNullOrEmpty(newNelly)) {
                newNelly = newNelly.Trim();
            }
            // When the first speaker is exactly "Nelly", or the chunk is not a start topic and is
            // 0 or a played chunk 1, several start topics become the next choices; chunk 0 then
            // starts in Dialogue mode and others in Choice mode.
            if ((newNelly != null && newNelly.Equals("Nelly")) || (entryStates.Contains(chunkNo) == false && (chunkNo == 0 || (shouldPlayChunk && chunkNo == 1)))) {
                if (entryStates.Count > 1 || !shouldPlayChunk) {
                    nextChoice = thePlan.GetFirstStringsForOptions(entryStates);
                    if (nextChoice != null) {
                        if (wait) {
                            waiting = true;
                        }
                        else if (chunkNo == 0) {
                            RepositionCameraAndSwitch(true);
                            // The played chunk number is stored as a persistent flag.
                            persist.Set(PersistentScript.IntToString(activeChunkNo), true);
                        }
                        else {
                            RepositionCameraAndSwitch(false);
                        }
                    }
                    else {
                        forceChoice = true;
                    }
                }
                else {
                    forceChoice = true;
                }
            }
            else {
                forceChoice = true;
            }
            if (forceChoice) {
                // Otherwise the next choices are the follow-up topics of the played chunk, and the
                // chunk's lines play first in Dialogue mode.
                nextChoice = thePlan.GetFirstStringsForOptions(thePlan.GetEndTopicsForChunkNo(chunkNo));
                if (wait) {
                    waiting = true;
                }
				else {
					RepositionCameraAndSwitch(true);
					persist.Set(PersistentScript.IntToString(activeChunkNo), true);
				}
            }
        }
        else if (playNext) {
            // No chunk to play: the start topics are offered at once in Choice mode.
            nextChoice = thePlan.GetFirstStringsForOptions(entryStates);
            RepositionCameraAndSwitch(false);
        }
    }

    // Returns the next possible topic chunks
    public List<KeyValuePair<int, string>> GetPossibleNextTopicsForChunkNoAsString(int cn) {
        // Follow-up chunk numbers with their first sentences; uses thePlan, so a plan must be
        // loaded.
        List<int> endtopic = thePlan.GetEndTopicsForChunkNo(cn);
        return thePlan.GetFirstStringsForOptions(endtopic);
    }
    

    // Switch from one talking object to the next (e.g., speaker 1 is Nelly; speaker 2 is the princess)
    public void SwitchTalker(string from, string to, string text) {
        // Announces the previous speaker as stopped, when there is one, then the new one as
        // talking with its text. talkingRightNow is updated before the second event is raised.
        if (events == null) {
            events = persist.GetComponent<BackgroundEventsClass>();
        }
        if (from != null) {
            DialogueEventArgs d = new DialogueEventArgs();
            d.Talking = false;
            d.Name = from;
            events.DoDialogueEvent(d);
        }
        {
            DialogueEventArgs d = new DialogueEventArgs();
            d.Talking = true;
            d.Name = to;
            d.Text = text;
            talkingRightNow = to;
            events.DoDialogueEvent(d);
        }
    }
    
    // Stop a talking visual and audio
    public void StopTalkingVisualAndAudio(string from, bool deactivateDisplaying) {
        // Clears the bubble, returns Nelly from any talk animation to Idle, announces that from
        // stopped and sets a non-Nelly speaker back to "Idle", then stops audio.
        if (deactivateDisplaying)
            displaying = false;
        NCGUI.ClearBubbleSpeak();
        // Nelly's picker is looked up by tag when not cached.
        if (nellysPicker == null) {
            GameObject nelly = GameObject.FindGameObjectWithTag("NellyTag");
            if (nelly != null) {
                nellysPicker = nelly.GetComponent<AnimationPicker>();
            }
        }
        if (nellysPicker != null) {
            AnimationPicker.AnimState checkTalk = nellysPicker.GetActiveState();
            // Only the three talk states are replaced, so other animations Nelly is in keep
            // running.
            if (checkTalk == AnimationPicker.AnimState.Talk || checkTalk == AnimationPicker.AnimState.ModifiedTalk || checkTalk == AnimationPicker.AnimState.SecondModifiedTalk) {
                nellysPicker.ChangeAnimationState(AnimationPicker.AnimState.Idle);
            }
        }
        if (from != null) {
            if (events == null) {
                events = persist.GetComponent<BackgroundEventsClass>();
            }
            DialogueEventArgs d = new DialogueEventArgs();
            d.Talking = false;
            d.Name = from;
            events.DoDialogueEvent(d);
            // With the speaker cleared and the flag set, the next DisplayLineInBubble calls
            // SwitchTalker even for the same speaker.
            talkingRightNow = null;
            talkingDisabledForWait = true;
            // Names containing "Nelly" and empty names get no Idle change here.
            if (!from.Contains("Nelly") && !from.Equals(string.Empty)) {
                theCalls.ChangeAnimationOfObject("Idle", from, false);
            }
        }
        soundEffects.StopAudio();
    }
    
    // Stop a talking visual and audio - alternative without specified from
    public void StopTalkingVisualAndAudio() {
        // Stops the current speaker and always clears displaying, through the string overload.
        StopTalkingVisualAndAudio(talkingRightNow);
    }
    
    // Stop a talking visual and audio - alternative without specified from
    public void StopTalkingVisualAndAudio(bool deactivateDisplaying) {
        StopTalkingVisualAndAudio(talkingRightNow, deactivateDisplaying);
    }

    // Stop a talking visual and audio - alternative that always deactivates displaying
    public void StopTalkingVisualAndAudio(string from) {
        StopTalkingVisualAndAudio(from, true);
    }
    
    // Stop all audio and visual dialog - at once.
    public void StopDisplayOfAnything() {
        // Ends any dialogue, choice or string display: runs pending after-scripts, marks the
        // plan's script name as played, resets dialogue state in Dialogue mode, returns to
        // Nothing, unblocks touch, turns room reverb off when a line set one, and stops the
        // speaker.
        if (toExecuteAfter != null && toExecuteAfter.Count > 0) {
            ExecuteAfter();
        }
        // The script name is stored as a flag every time this runs with a plan loaded.
        if (thePlan != null) {
            persist.Set(thePlan.ScriptName, true);
        }
        if (theMode == activeMode.Dialogue) {
            if (Math.Abs(cameraFOVorSizeBeforeZoom) > 0.1f)
                cameraFOVorSizeBeforeZoom = 0;
            // Clearing the lines also empties the chunk list held by dialogueToDisplay.
            if (dialogueToDisplay != null && dialogueToDisplay.Count > 0) // if still in here, clear the decks
                dialogueToDisplay.Clear();
            thePlan = null;
            lineToDisplay = null;
            activeDialoguePosition = 0;
            previousActiveSentence = -1;
            nellysActiveSide = activeSide.Middle;
            // This call is made for non-touch platforms.
            if (!TouchPlatform) {
                BackgroundEventsClass.TouchPlatformClickTimer();
            }

        }
        nextChoice = null;
        theMode = activeMode.Nothing;
        persist.ActiveDialogue = null;
        events.BlockTouchEvents = false;
        // theFilter is set only when a line carried a reverb preset, so the room reverb is turned
        // off only after such a line.
        if (theFilter != null) {
            BackgroundClassInteractive BgCI = theCalls.FindBackgroundClassInteractive();
            if (BgCI == null) {
                GameObject BgObj = theCalls.FindBackgroundObject();
                if (BgObj)
                    BgCI = BgObj.GetComponent<BackgroundClassInteractive>();
            }
            if (BgCI)
                BgCI.ActivateReverbFilterForRoom("Off");
        }
        StopTalkingVisualAndAudio();
        // Records the current time as the start of the mouseover block.
        BackgroundEventsClass.MouseOverBlockTimer = Time.time;
        previousID = null;
        // Checked again at the end, in case the list is non-empty at this point.
        if (toExecuteAfter != null && toExecuteAfter.Count > 0) {
            ExecuteAfter();
        }
    }

	// Pick the dialogue proceeding from the last chunk sentence
	void PickDialogue(KeyValuePair<int, string> chunkToSentence) {
		activeChunkNo = chunkToSentence.Key;
		dialogueToDisplay = thePlan.GetStringsOfChunk(chunkToSentence.Key);
		int dneschunks = thePlan.TheChunks.Count;
		while (dialogueToDisplay == null && activeChunkNo < dneschunks - 1) {
			dialogueToDisplay = thePlan.GetStringsOfChunk(++activeChunkNo);
		}
		persist.Set(PersistentScript.IntToString(activeChunkNo), true);
		activeDialoguePosition = 0;
		previousActiveSentence = -1;
		theMode = activeMode.Dialogue;
		events.BlockTouchEvents = true;
		SetupNewDialogueLineAndDisplayIt();
	}

    // Display the line in the bubble of the speaker
    void DisplayLineInBubble(string theLine, string speaker) {
        
        // Draws a line in the right bubble. Empty text ends everything. Names containing "nelly"
        // get Nelly's bubble; "voiceover" or no speaker gives a narrator bubble. Lines that are
        // only "...", "...." or "…" clear the bubble and stop talking instead.
        if (!String.IsNullOrEmpty(theLine)) {
        	bool isNelly = false;
            bool isNarrator = false;
            bool requestNewData = false;

            // A switch happens when the speaker changed, after a stop (talkingDisabledForWait), or
            // when nobody was talking; each switch resets the side to Nelly's side.
            if (talkingRightNow != null) {
                if (!talkingDisabledForWait) {
                    if (!talkingRightNow.Equals(speaker)) {
                        SwitchTalker(talkingRightNow, speaker, theLine);
                        requestNewData = true;
                        overriddenActiveSide = false;
                        overwrittenActiveSide = nellysActiveSide;
                    }
                }
                else {
                    SwitchTalker(talkingRightNow, speaker, theLine);
                    requestNewData = true;
                    talkingDisabledForWait = false;
                    overriddenActiveSide = false;
                    overwrittenActiveSide = nellysActiveSide;
                }
            }
            else {
                SwitchTalker(talkingRightNow, speaker, theLine);
                requestNewData = true;
                talkingDisabledForWait = false;
                overriddenActiveSide = false;
                overwrittenActiveSide = nellysActiveSide;
            }
            // Checked after any switch, so classification uses the new speaker.
            if (talkingRightNow != null) {
                if (talkingRightNow.IndexOf("nelly", StringComparison.OrdinalIgnoreCase) >= 0) {
                    isNelly = true;
                }
                else if (talkingRightNow.IndexOf("voiceover", StringComparison.OrdinalIgnoreCase) >= 0) {
                    isNarrator = true;
                }
            }
            else 
                isNarrator = true;

            if (isNelly) {
                bool reAcquireNelly = false;
                // The protagonist's renderer is fetched once and cached; a missing, disabled or,
                // after the first call, invisible renderer makes the bubble re-acquire Nelly.
                if (nellySR == null) {
                    GameObject nelly = theCalls.FindProtagonist();
                    if (nelly) {
                        nellySR = nelly.GetComponent<SpriteRenderer>();
                        nellyBubbleOffset = Vector2.zero;
                        if (nellySR == null || !nellySR.enabled || (!nellySR.isVisible && notFirstCall)) {
                            if (notFirstCall) {
                                reAcquireNelly = true;
                                nelly = null;
                            }
                            else {
                                notFirstCall = true;
                            }
                        }
                        else {
                            var nellyoi = nelly.GetComponent<ObjectInteractive>();
                            if (nellyoi) {
                                nellyBubbleOffset = nellyoi.OffsetForSpeechBubble;
                            }
                        }
                    }
                    else {
                        reAcquireNelly = true;
                    }
                }
                if (!theLine.Equals("...") && !theLine.Equals("....") && !theLine.Equals("…")) {
                    // Nelly's bubble uses her side and colour and passes reAcquireNelly where
                    // other bubbles pass isNarrator, with true as the override flag, no nipple
                    // offset and no flip.
                    NCGUI.BubbleSpeak(theLine, nellysActiveSide, nellyColor, reAcquireNelly, nellySR, nellyBubbleOffset, true, 0.0f, false);
                }
                else {
                    NCGUI.ClearBubbleSpeak();
                    StopTalkingVisualAndAudio();
                }
                // Subtitles, when on, are pushed with 3.0 as the second argument.
                if (subtitlesActive) {
                    NCGUI.PushSubtitleLine(theLine, 3.0f);
                }
                notFirstCall = true;
            }
            else if (requestNewData || s == null || colorToDisplay.a <= 0.01f || (s != null && !s.gameObject.name.Equals(speaker)) || ReReadTexture) {
                // Speaker data is re-read only on a switch, without a cached renderer, with a
                // transparent colour, when the renderer belongs to another object, or on
                // ReReadTexture; otherwise the cached values are reused, which matters because
                // String mode calls this every frame.
                GameObject speakerObject = null;
                ReReadTexture = false;
                if (theCalls != null) { 
                    speakerObject = theCalls.GameObjectFind(talkingRightNow);
                }

                // Cleared so a speaker without a renderer does not keep the previous speaker's.
                s = null;

                if (speakerObject != null) {
                    s = speakerObject.GetComponent<SpriteRenderer>();
                    if (s == null) {
                        // Past the first call, a speaker with no SpriteRenderer is drawn as a
                        // narrator.
                        if (notFirstCall) {
                            isNarrator = true;
                            s = null;
                        }
                        else {
                            notFirstCall = true;
                        }
                    }

                    // Defaults before the speaker's ObjectInteractive, if any, overrides them.
                    colorToDisplay = lightGreyColor;
                    bubbleOffset = Vector2.zero;
                    nippleOffset = 0.0f;
                    flipBubble = false;

                    ObjectInteractive oi = speakerObject.GetComponent<ObjectInteractive>();
                    if (oi) {
                        colorToDisplay = oi.GetColorOfCharacter();
                        // A colour with alpha ≤ 0.01 becomes light grey when its rgb is also near
                        // zero; otherwise only its alpha is raised to 1, so (0.2, 0.5, 0.9, 0)
                        // shows as (0.2, 0.5, 0.9, 1).
                        if (colorToDisplay.a <= 0.01f) {
                            if (colorToDisplay.r <= 0.01f && colorToDisplay.g <= 0.01f && colorToDisplay.b <= 0.01f) {
                                colorToDisplay = lightGreyColor;
                            }
                            else {
                                colorToDisplay.a = 1.0f;
                            }
                        }

                        if (oi.OffsetForSpeechBubble != Vector2.zero) {
                            bubbleOffset = oi.OffsetForSpeechBubble;
                        }
                        nippleOffset = oi.OffsetNippleBy;
                        flipBubble = oi.ForceVerticalFlip;

                        // A side text containing "right" or "left", case-insensitive, sets the
                        // side; any non-empty text marks the side as overridden even if it names
                        // neither.
                        string xDirection = oi.activeSide;
                        if (!string.IsNullOrEmpty(xDirection)) {
                            if (xDirection.IndexOf("right", StringComparison.OrdinalIgnoreCase) >= 0) {
                                overwrittenActiveSide = Gui.activeSide.Right;
                            }
                            else if (xDirection.IndexOf("left", StringComparison.OrdinalIgnoreCase) >= 0) {
                                overwrittenActiveSide = Gui.activeSide.Left;
                            }
                            overriddenActiveSide = true;
                        }
                    }
                }
                else {
                    // A speaker not found in the scene is drawn as a grey narrator bubble.
                    isNarrator = true;
                    colorToDisplay = lightGreyColor;
                }

                // Middle falls back to the side Nelly faces.
                if (overwrittenActiveSide == activeSide.Middle) {
                    overwrittenActiveSide = nellysActiveSide;
                }

                if (!theLine.Equals("...") && !theLine.Equals("....") && !theLine.Equals("…")) {
                    NCGUI.BubbleSpeak(theLine, overwrittenActiveSide, colorToDisplay, isNarrator, s, bubbleOffset, overriddenActiveSide, nippleOffset, flipBubble);
                }
                else {
                    NCGUI.ClearBubbleSpeak();
                    StopTalkingVisualAndAudio();
                }
                if (subtitlesActive) {
                    NCGUI.PushSubtitleLine(theLine, 3.0f);
                }
                notFirstCall = true;
            }
            else {
                // Same drawing as above using the cached speaker data.
                if (!theLine.Equals("...") && !theLine.Equals("....") && !theLine.Equals("…")) {
                    NCGUI.BubbleSpeak(theLine, overwrittenActiveSide, colorToDisplay, isNarrator, s, bubbleOffset, overriddenActiveSide, nippleOffset, flipBubble);
                }
                else {
                    NCGUI.ClearBubbleSpeak();
                    StopTalkingVisualAndAudio();
                }
                if (subtitlesActive) {
                    NCGUI.PushSubtitleLine(theLine, 3.0f);
                }
                notFirstCall = true;
            }
        }
        else {
            // Empty text ends the display, which is how a String sequence ends when its queue is
            // empty.
            StopDisplayOfAnything();
        }
    }

	// Setup the new dialogue line and display it in the speech bubble
    void SetupNewDialogueLineAndDisplayIt() {
        // Acts only when the position moved or the plan changed. It runs pending after-scripts,
        // loads the line, handles its inline scripts, then shows it now or after TimerForWait.
        if (previousActiveSentence != activeDialoguePosition || (thePreviousPlan != null && thePlan != thePreviousPlan)) { // it is new
            if (toExecuteAfter != null && toExecuteAfter.Count > 0) {
                ExecuteAfter();
            }
            ExecutingRightNow = string.Empty;
            thePreviousPlan = thePlan;
            // The text is stored for DisplayDialogueLine, which may run later through Invoke.
            lineToDisplay = dialogueToDisplay[activeDialoguePosition].GetLine();
            previousActiveSentence = activeDialoguePosition;
            List<string> toExecute = dialogueToDisplay[activeDialoguePosition].GetToExecute();
            if (toExecute.Count > 0) {
                // A single script containing "if" and "(", but not "ified" or "ifork", is a
                // condition gate; any other scripts run through the parser before the line
                // appears.
                if (toExecute.Count == 1) { // can mean that we have a if structure one element
                    string theScript = toExecute[0];
                    bool isScripted = theScript.IndexOf("if", StringComparison.OrdinalIgnoreCase) >= 0;
                    isScripted = isScripted && !(theScript.IndexOf('(') < 0);
                    if (isScripted && theScript.IndexOf("ified", StringComparison.OrdinalIgnoreCase) < 0 && theScript.IndexOf("ifork", StringComparison.OrdinalIgnoreCase) < 0) {
                        if (theScript.IndexOf('!') > -1) { // request for negative if:
                            // Negated gate: for "if(!doorOpen)" the text between "(!" and ")" is
                            // "doorOpen", and the line is skipped when that flag is set.
                            string ifFlag = theScript.Substring(theScript.IndexOf("(!") + 2, theScript.IndexOf(')') - (theScript.IndexOf("(!") + 2));
                            if (theCalls.GetFlag(ifFlag)) { // so if the flag is set, ignore this neg-if-script and continue
                                // A skipped line advances the position and re-enters through
                                // DialogueOrChoice, which ends the chunk if this was its last
                                // line.
                                activeDialoguePosition++;
                                DialogueOrChoice();
                                return;
                            }
                        }
                        else {
                            // Plain gate: the flag between "(" and ")" must be set, or the line is
                            // skipped.
                            string ifFlag = theScript.Substring(theScript.IndexOf('(') + 1, theScript.IndexOf(')') - (theScript.IndexOf('(') + 1));
                            if (!theCalls.GetFlag(ifFlag)) {
                                activeDialoguePosition++;
                                DialogueOrChoice();
                                return;
                            }
                        }
                    }
                    else {
                        theParser.ExecuteList(toExecute);
                    }
                }
                else {
                    theParser.ExecuteList(toExecute);
                }
            }
            // With a wait pending, the line is shown 0.01 s before TimerForWait would run out.
            if (TimerForWait <= 0.0f) {
                DisplayDialogueLine();
            }
            else {
                Invoke("DisplayDialogueLine", TimerForWait - 0.01f);
            }
        }
    }

    // Display the current dialogue line (lineToDisplay) in its speaker's bubble, as DisplayString does for a single line
    void DisplayDialogueLine() {
        // Shows the line at activeDialoguePosition: times it, plays its audio, takes over its
        // after-scripts, applies its reverb preset to the protagonist, moves the speech anchor and
        // draws the bubble.
        DialogueLine theLine = dialogueToDisplay[activeDialoguePosition];
        string speaker = theLine.Speaker;
        if (!String.IsNullOrEmpty(speaker)) {
            speaker = speaker.Trim();
        }
        soundEffects.StopAudio();
        SetNellysActiveSide();
        // The duration uses the line's own ID and the text stored by
        // SetupNewDialogueLineAndDisplayIt.
        timerForGui = TimeForSentence(theLine.ID, lineToDisplay);
        soundEffects.PlaySound(theLine.ID);
        // A copy of the line's after-scripts, which ExecuteAfter nulls once run.
        toExecuteAfter = new List<string>(theLine.GetToExecuteAfter());
        // The reverb filter is remembered so StopDisplayOfAnything can later switch room reverb
        // off.
        if (!String.IsNullOrEmpty(theLine.Reverb)) {
            GameObject nelly = theCalls.FindProtagonist();
            if (nelly) {
                theFilter = nelly.GetComponent<AudioReverbFilter>();
                if (theFilter) {
                    theFilter.reverbPreset = theCalls.GetPresetForString(theLine.Reverb);
                }
            }
        }
        // From here Update advances the position once the timer runs out.
        displaying = true;

		if (nellyMover == null) {
			nellyMover = theCalls.GetNellyMover();
		}
		if (nellyMover != null && nellyMover.GetVisible()) {
            Vector3 nmPos = nellyMover.GetPosition();
            nmPos.y += nellyMover.GetSize().y * 5.0f;
			dialogueMO.SetTargetPosition(nmPos, true);
			dialogueMO.Unsuspend();
		}
		else {
			dialogueMO.SetTargetPosition(Camera.main.transform.position, true);
			dialogueMO.Unsuspend();
		}
        // The trimmed speaker is passed so it matches talkingRightNow exactly.
        DisplayLineInBubble(lineToDisplay, speaker);
    }

	// Either display the next dialogue or the dialog options set
	void DialogueOrChoice() {
		// Acts only on a new position or a new plan. Past the last line it loads follow-up topics
		// and stops when there are none, else enters Choice mode; otherwise it sets up the line at
		// the current position.
		if ((dialogueToDisplay != null && dialogueToDisplay.Count > 0 && previousActiveSentence != activeDialoguePosition) || (thePreviousPlan != null && thePlan != thePreviousPlan)) {
			if (!events.BlockTouchEvents) {
				events.BlockTouchEvents = true;
			}
			if (dialogueToDisplay.Count <= activeDialoguePosition) { // finished dialogueToDisplay array - no choice possible
				GetNextTopics();
				if (nextChoice == null || nextChoice.Count < 1) {
					StopDisplayOfAnything();
				}
				else {
                    // Talking is stopped only before a visible choice; a single option is picked
                    // automatically by Update.
                    if (nextChoice.Count > 1) {
                        StopTalkingVisualAndAudio();
                    }
                    theMode = activeMode.Choice;
					ExecutingRightNow = string.Empty;
				}
			}
			else { // continue with the current dialogue
				SetupNewDialogueLineAndDisplayIt();
			}
		}
	}

    // Get the next topics to set off a certain chunk option
    public void GetNextTopics() {
	    // Uses the active chunk's end topics; thePlan must be set.
	    nextChoice = GetPossibleNextTopicsForChunkNoAsString(activeChunkNo);
    }

    // Reposition camera for dialogue and activate dialog choice or dialog display after
    public void RepositionCameraAndSwitch(bool toDialogue) {
        // Requires a loaded plan. It refreshes Nelly's side, enters Dialogue or Choice mode with a
        // zero timer so Update starts at once, blocks touch and clears waiting.
        if (thePlan != null) {
            SetNellysActiveSide();
            if (toDialogue) {
                theMode = activeMode.Dialogue;
                timerForGui = 0;
            }
            else {
                theMode = activeMode.Choice;
                ExecutingRightNow = string.Empty;
                timerForGui = 0;
            }
            events.BlockTouchEvents = true;
            waiting = false;
        }
    }
    
    // Check the facing out from the animationpicker
	public void SetNellysActiveSide() {
		// Maps Nelly's facing to a bubble side: left-facing directions and Upward give Left;
		// right-facing directions, Downward and any other give Right. Without a picker the side
		// stays unchanged.
		if (nellysPicker == null) {
			nellysPicker = theCalls.GetNellyPicker();
		}
		if (nellysPicker != null) {
			AnimationPicker.AnimDirection currDir = nellysPicker.GetActiveDirection();
			switch (currDir) {
			case AnimationPicker.AnimDirection.Left:
                nellysActiveSide = activeSide.Left;
				break;
			case AnimationPicker.AnimDirection.LeftDownward:
                nellysActiveSide = activeSide.Left;
				break;
			case AnimationPicker.AnimDirection.LeftUpward:
                nellysActiveSide = activeSide.Left;
				break;
			case AnimationPicker.AnimDirection.Right:
                nellysActiveSide = activeSide.Right;
				break;
			case AnimationPicker.AnimDirection.RightDownward:
                nellysActiveSide = activeSide.Right;
				break;
			case AnimationPicker.AnimDirection.RightUpward:
                nellysActiveSide = activeSide.Right;
				break;
			case AnimationPicker.AnimDirection.Downward:
                nellysActiveSide = activeSide.Right;
				break;
			case AnimationPicker.AnimDirection.Upward:
                nellysActiveSide = activeSide.Left;
				break;
			default:
                nellysActiveSide = activeSide.Right;
				break;
			}
		}
	}
	
	// Reposition for dialog, depending on the active speaking object
	public void MovementFinished() { 
		// Completes a DisplayTheDialogue call made with wait: it always enters Dialogue mode and
		// stores the chunk flag, even where the non-waiting path would have chosen Choice mode.
		if (waiting) {
			RepositionCameraAndSwitch(true);
			persist.Set(PersistentScript.IntToString(activeChunkNo), true);
		}
	}
}
