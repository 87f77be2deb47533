/*
 * Turns player input into scene actions and runs level changes for the whole app lifetime. Each
 * frame, Update first waits for the background's walkways to be ready. It then reads touch, mouse,
 * keys or a click handed over by the gamepad methods and raycasts into the scene. The result
 * either opens one of three picker popups, goes to the background or an object's
 * ObjectInteractive, or shows a tooltip. LoadLevelForApp saves, wipes and fades, then calls
 * DoLevelSwitch after a delay; OnLevelWasLoaded lifts the blocks. Static flags with per-frame
 * caches tell other classes whether input is blocked, and a timed AnimationStep queue is released
 * at the end of Update.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using System.Collections;
using System.Collections.Generic;

public class BackgroundEventsClass : MonoBehaviour 
{
	//-------------------------------------------------------------------------
	public enum InputMethod: int
	{
		Touch,
		Mouse,
		Keyboard,
		GamePad
	};

	/// <summary>
	/// Static so other classes can read it. It starts true, Start sets it false on touch platforms,
	/// and DeactivateMousePointer and ReactivateMousePointer toggle it. While it is false, cursor
	/// glow and mouse-over tooltips are not shown.
	/// </summary>
	[HideInInspector] public static bool MousePointerCurrentlyActive = true;
	/// <summary>
	/// Passed to GetLocalizedName when a tooltip is built, and cleared in OnLevelWasLoaded whenever
	/// a level other than 0 loads.
	/// </summary>
	[HideInInspector] public static bool JustChangedLanguage = false;
	/// <summary>
	/// Holds the level that was loaded when LoadLevelForApp was last called, which is the level
	/// being left.
	/// </summary>
	[HideInInspector] public int previousLevel = 0;
	/// <summary>
	/// Setting this true makes Update skip all input and queue handling until the background
	/// reports AreWalkwaysReady; Update then clears it again.
	/// </summary>
	[HideInInspector] public bool rebuildingWalkwaysNow = false;
	//-------------------------------------------------------------------------

	private static readonly Vector3 Vector3zero = new Vector3(0, 0, 0);
	/// <summary>
	/// Vector3zero above doubles as the "nothing" value for pending gamepad click positions and
	/// picker anchors, so a click handed over at exactly the origin counts as no click.
	/// </summary>
	private static readonly Vector2 Vector2zero = new Vector2(0, 0);
	/// <summary>
	/// Stored by DeactivateMousePointer in place of a mouse position of exactly zero, which keeps
	/// zero free as the sentinel.
	/// </summary>
	private static readonly Vector3 outRightTop = new Vector3(100, 100, 0);
	/// <summary>
	/// Depth given to picker anchors; it matches the z of 22 that PositionForPicker passes to
	/// WorldToViewportPoint.
	/// </summary>
	private static Vector3 BackgroundLevel = new Vector3(0, 0, 22);
	/// <summary>
	/// Target size given to the pickers on touch platforms that are not tablets.
	/// </summary>
	private static readonly Vector3 iPhoneSize = new Vector3(3.3f, 1.65f, 0.1f);

	/// <summary>
	/// The strings below are GameObject names looked up with GameObject.Find, tags compared with
	/// CompareTag, and flag or setting keys passed to FunctionCalls and PersistentScript.
	/// </summary>
	private const string FilePanelOverlay = "FilePanelOverlay";
	private const string PauseMenuOverlay = "PauseMenuOverlay";
	private const string NCootalotGUI = "NCootalotGUI";
	private const string CreditsOverlayFromVolcano = "CreditsOverlayFromVolcano";
	private const string OverwriteWarning = "OverwriteWarning";
	private const string BackgroundTag = "BackgroundTag";
	private const string PolygonWalkwayTag = "PolygonWalkwayTag";
	private const string Rubicund = "Rubicund";
	private const string inSecondAct = "inSecondAct";
	private const string gotMap = "gotMap";
	private const string MapOverlay = "MapOverlay";
	private const string PickerString = "Picker";
	private const string DraggableTag = "DraggableTag";
	private const string TappableTag = "TappableTag";
	private const string RegionTag = "RegionTag";
	private const string MinigameBackground = "MinigameBackground";
	private const string DontShowPicker = "DontShowPicker";
	private const string SebString = "Seb";
	private const string sebFollowing = "sebFollowing";
	/// <summary>
	/// Name of the player character. StopNellyMovement finds it by this name, and Update does not
	/// forward clicks on it to its ObjectInteractive.
	/// </summary>
	private const string Protagonist = "Nelly";
	private const string displayingMovie = "displayingMovie";
	private const string NPCTag = "NPCTag";
	private const string NPCandWalkbehindTag = "NPCandWalkbehindTag";
	private const string RegionAndExitTag = "RegionAndExitTag";
	private const string ExitTag = "ExitTag";
	private const string OverlayTag = "OverlayTag";
	private const string MovieScreenTag = "MovieScreenTag";
	private const string WalkbehindAndExitTag = "WalkbehindAndExitTag";

	public delegate void TouchHandler(RaycastHit hit, PositionAndNameEventArgs posAName);
	public event TouchHandler Toucher;

	public delegate void UnregisterHandler();
	/// <summary>
	/// Raised by DoLevelSwitch and QuitApp just before the scene is left, while blockEvents is true
	/// so that dialogue coming from the handlers is muted.
	/// </summary>
	public event UnregisterHandler Unreg;

	public delegate void DialogueHandler(DialogueEventArgs diArgs);
	/// <summary>
	/// Raised only through DoDialogueEvent.
	/// </summary>
	public event DialogueHandler Dialogue;

	/// <summary>
	/// Cached background of the current scene. It is set lazily through GetBackground and reset to
	/// null on each level switch and on quit, so the next scene's background is looked up afresh.
	/// </summary>
	private BackgroundClassInteractive bgc;
	private Gui theGui;
	private PersistentScript theAppInfos;
	private FunctionCalls theCalls;
	private Inventory theInventory;
	private Camera theCamera;

	/// <summary>
	/// Zero means not yet known; Update and LoadNextLevelForApp re-read it from
	/// PersistentScript.GetLoadedLevel when it is zero.
	/// </summary>
	private int loadedLevel;
	/// <summary>
	/// Target level stored by LoadLevelForApp for the delayed DoLevelSwitch call.
	/// </summary>
	private int nextLevel;
	private bool walkwaysReady;
	/// <summary>
	/// Set for 0.3 seconds by BlockInput after a touch press; while it is true, Update reads no new
	/// input.
	/// </summary>
	private bool inputBlockedForPickerOrLevelSwitch;
	/// <summary>
	/// True from Start and after each level load until the background reports its walkways ready.
	/// </summary>
	private bool justStartingNewLevel;
	/// <summary>
	/// Set when a level change or quit begins, and cleared in OnLevelWasLoaded for levels other
	/// than 0. While it is set, Update does not lift the script block on its own.
	/// </summary>
	private bool justSwitchingLevels;
	/// <summary>
	/// The three picker prefabs are instantiated lazily by InitializePicker.
	/// </summary>
	public GameObject ThePickerPrefab; // drag prefab to this field in Unity inspector
	public GameObject ThePickerExitPrefab; // drag prefab to this field in Unity inspector
	public GameObject TheCharacterPickerPrefab; // drag prefab to this field in Unity inspector
	/// <summary>
	/// Screen point of the last press; a new left press at the same point on the background is
	/// ignored.
	/// </summary>
	private Vector2 previousMouseOrTouch = Vector2zero;

	/// <summary>
	/// ObjectInteractive of the object being dragged; SetDraggingObject sets it together with
	/// draggingObject.
	/// </summary>
	public ObjectInteractive draggingOI = null;
	private bool buttonPressed = false;
	private bool rightButtonPressed = false;
	private Touch lastTouch;
	/// <summary>
	/// fingerOnScreen is true on frames with a touch. fingerLifted is set on frames without one and
	/// cleared when a picker is opened or used, so a picker reacts to a fresh tap rather than to
	/// the one that opened it.
	/// </summary>
	private bool fingerOnScreen = false;
	private bool fingerLifted = false;
	/// <summary>
	/// Name of the object a picker was opened for; when the picker is tapped, the click is sent to
	/// this object instead of to the picker.
	/// </summary>
	private string nameOfTouchedObject;
	private GameObject draggingObject = null;
	private bool justDisabledDragging = false;
	/// <summary>
	/// True when the previous frame had a touch, so a drag can be ended on the first frame without
	/// one.
	/// </summary>
	private bool lastUpdateTouch = false;
	private MoveObject thePickerMO;
	private GameObject thePicker;
	private MoveObject theNPCPickerMO;	
	private GameObject theNPCPicker;	
	/// <summary>
	/// HideThePicker clears all three display flags together.
	/// </summary>
	private bool displayingPicker = false;
	private bool displayingNPCPicker = false;
	private bool displayingExitPicker = false;
	private MoveObject theExitPickerMO;
	private GameObject theExitPicker;
	/// <summary>
	/// Set to 0.5 seconds by HideThePicker and counted down in Update; no picker opens while it is
	/// above zero.
	/// </summary>
	private float blockPickerTime = 0.0f;
	/// <summary>
	/// Time of the last tooltip suppression; tooltips appear only 0.8 seconds after it.
	/// </summary>
	[HideInInspector] public static float MouseOverBlockTimer;
	/// <summary>
	/// After a press, lastObject keeps the clicked name for one second. Update uses it to spot a
	/// second click on the same character and to avoid re-sending hover events for the same object.
	/// </summary>
	private bool lastObjectCounterActive = false;
	private float lastObjectCounter = 0.0f;
	private string lastObject;
	/// <summary>
	/// tooltipString is the text shown and TooltipStringObjectName is the object it belongs to. The
	/// text is rebuilt only when the hovered name differs from TooltipStringObjectName.
	/// </summary>
	private string tooltipString = string.Empty;
	[HideInInspector] public string TooltipStringObjectName = string.Empty;
	/// <summary>
	/// Tooltip text for gamepad focus; Update shows it when no mouse tooltip is active or the
	/// pointer is hidden.
	/// </summary>
	[HideInInspector] public string gamePadOverrideTTS = string.Empty;
	/// <summary>
	/// currentObjectPos holds the world point a picker belongs to and is zero when no picker shows;
	/// Update re-places the picker from it each frame.
	/// </summary>
	private Vector3 currentPickerPos = Vector3zero;
	private Vector3 currentObjectPos = Vector3zero;
	/// <summary>
	/// Countdown used to lift the script block once the animation queue is empty; see
	/// SetBlockTouchEventsForScript and the end of Update.
	/// </summary>
	private float emptyTimer = 6.0f;
	/// <summary>
	/// Time of the last click on a name matching SebString, used for the 0.5 second double click.
	/// </summary>
	private float sebTimer = 0.0f;
	/// <summary>
	/// Exit clicked first; a second click on the same exit within 1.5 seconds of exitTimer loads
	/// its level.
	/// </summary>
	private string lastChosenExit = string.Empty;
	/// <summary>
	/// True while the GUI points at a hovered exit, so the pointer is cleared once when the cursor
	/// leaves it.
	/// </summary>
	private bool displayingExit = false;
	private float clickTimer = 0f;
	private float exitTimer = 0f;
	/// <summary>
	/// Names of objects found not to be regions. IsRegion uses it on non-touch platforms, and
	/// OnLevelWasLoaded clears it.
	/// </summary>
	private List<string> IsNotARegionCache = new List<string>();
	/// <summary>
	/// Name of the tutorial shown at the moment; empty when none is shown.
	/// </summary>
	private string activeTutorial;

	/// <summary>
	/// Pending gamepad clicks. DoLeftClick, DoLeftClickDragging and DoRightClick store a position
	/// and an object here, and Update consumes them on gamepad platforms.
	/// </summary>
	private Vector3 givenRightClickPosition = Vector3zero;
	private Vector3 givenLeftClickPosition = Vector3zero;
	private GameObject givenObject = null;
	private GameObject givenDraggingObject = null;

	/// <summary>
	/// True on frames where either Control key is held; Update then turns a left click into a right
	/// click.
	/// </summary>
	[HideInInspector] public static bool ControlPressed = false;
	private bool bBlockTouchEvents = false;
	/// <summary>
	/// Static script block, read through TouchIsBlocked and AnythingIsBlocked. The timer counts how
	/// long the block has been on, and Update lifts it after 200 seconds in most levels.
	/// </summary>
	private static bool BlockTouchEventsForScript = false;
	private float timerForBlockTouchEventsForScript = 0.0f;
	/// <summary>
	/// Steps run in FIFO order at the end of Update. queueDirty records that the queue changed
	/// since GetQueueDirty was last read.
	/// </summary>
	private Queue<AnimationStep> generalAnimationQueue = new Queue<AnimationStep>();
	private bool queueDirty = false;
	/// <summary>
	/// Time left before the pending step in objectInGeneralAnimationQueue is unsuspended.
	/// </summary>
	private float timerForGeneralAnimationQueue = 0.0f;
	private AnimationStep objectInGeneralAnimationQueue = null;
	/// <summary>
	/// While true, the queue is frozen: no step is dequeued or unsuspended.
	/// </summary>
	private bool blockQueueUnsuspend = false;
	/// <summary>
	/// Set when a level change or quit starts. While it is true, Update reads no input and
	/// AnythingIsBlocked reports true, until OnLevelWasLoaded clears it.
	/// </summary>
	private static bool blockForLevelChange = false;
	private float theDeltaTime = 0.0f;
	/// <summary>
	/// previousHash and previousObjectName let Update read the hit object's name only when a
	/// different object is hit.
	/// </summary>
	private int previousHash;
	private string previousObjectName;
	// made visible to be used elsewhere for capping timer
	[HideInInspector] public bool blockTouchForSeconds = false;
	/// <summary>
	/// True while Unreg is raised; during that time DoDialogueEvent drops events and Update sends
	/// no clicks to the scene.
	/// </summary>
	private bool blockEvents = false;
	private Dictionary<int, string> objectHashToNameCache = new Dictionary<int, string>();

	/// <summary>
	/// This cache and the next three are reset to 2 at the top of every Update and in Start, so
	/// each answer is computed at most once per frame and reused for the rest of it.
	/// </summary>
	private static int anythingIsBlockedCache = 2; // 2 is unknown or init, 0 no, 1 yes
	private static int bubbleIsActiveCache = 2;
	private static int overlayIsActiveCache = 2;
	private static int choiceIsActiveCache = 2;
	/// <summary>
	/// Set to -1 by LoadLevelForApp so that Update asks PersistentScript for the level;
	/// OnLevelWasLoaded sets it to the loaded level.
	/// </summary>
	private static int levelCache = 2;

	/// <summary>
	/// Set to 0.5 by TouchPlatformClickTimer on touch platforms and counted down in Update. While
	/// it is above 0.01, pickers do not open and background touches are dropped.
	/// </summary>
	private static float touchClickTimer = 0.0f;

	/// <summary>
	/// True when this script has blocked touches or when the pull-tab panel has locked scene input;
	/// the setter only changes the local flag.
	/// </summary>
	public bool BlockTouchEvents
	{
		get
		{
			return bBlockTouchEvents || NCGUIPullTabPanel.HasLockedSceneInput;
		}

		set
		{
			bBlockTouchEvents = value;

		}
	}

	//-------------------------------------------------------------------------
	private static bool _touchPlatform = false;
	/// <summary>
	/// Copied from PersistentScript in Start; they select which keyboard and gamepad branches of
	/// Update run.
	/// </summary>
	private static bool KeyboardPlatform = false;
	private static bool GamePadPlatform = false;


	// For devices that are both touch and true mouse device, like the Surface.
	// Unlike Windows and OSX, Android and iPhone apps are only for touch devices so far.
	private static bool TouchPlatform
	{
		get
		{
			if (_touchPlatform)
				{
				return true;
				}
			else
				{
				return false;
				}
		}
		set
		{
			_touchPlatform = value;
		}
	}

	void Awake()
	{
		// make sure this singleton exists throughout the entire app lifetime
		DontDestroyOnLoad(transform.gameObject);
	}

	/// <summary>
	/// Looks up the sibling components on this persistent GameObject, resets the per-frame caches
	/// and takes the platform flags from PersistentScript. Because justStartingNewLevel is set
	/// here, Update waits for the first level's walkways before handling input.
	/// </summary>
	void Start()
	{
		GameObject mainCameraGO = gameObject;
		if (mainCameraGO != null)
		{
			theGui = mainCameraGO.GetComponent<Gui>();
			theAppInfos = mainCameraGO.GetComponent<PersistentScript>();
			theCalls = mainCameraGO.GetComponent<FunctionCalls>();
			theInventory = mainCameraGO.GetComponent<Inventory>();
		}
		justStartingNewLevel = true;
		
		emptyTimer = 6.0f;

		anythingIsBlockedCache = 2; // init
		bubbleIsActiveCache = 2;
		overlayIsActiveCache = 2;
		choiceIsActiveCache = 2;

		TouchPlatform = PersistentScript.TouchPlatform;
		if (TouchPlatform)
			{
			BackgroundEventsClass.MousePointerCurrentlyActive = false;
			}
		else
			{
			BackgroundEventsClass.MousePointerCurrentlyActive = true;
			}

		KeyboardPlatform = PersistentScript.KeyboardPlatform;
		GamePadPlatform = PersistentScript.GamePadPlatform;

		theCamera = Camera.main;
	}

	/// <summary>
	/// Clears the active tutorial and purges overlay limbo only when tut names the tutorial shown
	/// now; any other name is ignored.
	/// </summary>
	public void DeactivateTutorial(string tut)
	{
		if (!string.IsNullOrEmpty(activeTutorial) && activeTutorial.Equals(tut))
		{
			activeTutorial = string.Empty;
			NCGUI.PurgeOverlayLimbo();
		}
	}

	/// <summary>
	/// Like DeactivateTutorial, but for whatever tutorial is active; nothing happens when none is.
	/// </summary>
	public void DeactivateAllTutorials()
	{
		if (!string.IsNullOrEmpty(activeTutorial))
		{
			activeTutorial = string.Empty;
			NCGUI.PurgeOverlayLimbo();
		}
	}

	public void SetActiveTutorial(string tut)
	{
		activeTutorial = tut;
	}

	/// <summary>
	/// On touch platforms, opens a half-second window in which Update drops background touches and
	/// pickers do not open; on other platforms it does nothing.
	/// </summary>
	public static void TouchPlatformClickTimer()
	{
		if (TouchPlatform)
		{
			touchClickTimer = 0.5f;
		}
	}

	public static void DeactivateBlockTouchEventsForScript()
	{
		if (BlockTouchEventsForScript)
		{
			BlockTouchEventsForScript = false;
		}
	}

	public static void ActivateBlockTouchEventsForScript()
	{
		if (!BlockTouchEventsForScript)
		{
			BlockTouchEventsForScript = true;
		}
	}

	/// <summary>
	/// Turning the block on raises emptyTimer to at least 6 seconds, or 18 with longDuration, so
	/// the block outlives a briefly empty queue; it also hides tooltips and the cursor glow.
	/// Turning it off sets emptyTimer just below zero and shows the cursor. Example: with
	/// emptyTimer at 2, block(true) makes it 6 and block(true, true) makes it 18. Either way, the
	/// inventory pull panel is locked or unlocked to match.
	/// </summary>
	public void SetBlockTouchEventsForScript(bool block, bool longDuration = false)
	{
		if (block)
		{
			BlockTouchEventsForScript = true;
			if (emptyTimer < 6.0f)
				{
				emptyTimer = 6.0f;
				}
			if (longDuration)
				{
				if (emptyTimer < 18.0f)
					{
					emptyTimer = 18.0f;
					}
				}
			if (theGui != null)
				{
				theGui.DisableMouseOver();
				theGui.MakeCursorInactive();
				if (MousePointerCurrentlyActive)
					{
					theGui.MakeCursorUnGlow();
					}
				}
			tooltipString = string.Empty;
			TooltipStringObjectName = string.Empty;
		}
		else
		{
			BlockTouchEventsForScript = false;
			emptyTimer = -0.01f;
			if (theGui != null)
				{
				theGui.ShowCursor();
				}
		}

		NCGUI.LockInventoryPullPanel(block);
	}

	public bool GetBlockTouchEventsForScript()
	{
		return BlockTouchEventsForScript;
	}

	/// <summary>
	/// Blocks input for 0.3 seconds through Invoke; a second call while the block is on does not
	/// restart the timer.
	/// </summary>
	private void BlockInput()
	{
		if (!inputBlockedForPickerOrLevelSwitch)
		{
			theGui.DisableMouseOver();
			inputBlockedForPickerOrLevelSwitch = true;
			Invoke("UnblockInput", 0.3f);
		}
	}

	private void UnblockInput()
	{
		inputBlockedForPickerOrLevelSwitch = false;
	}

	/// <summary>
	/// Reports only the script block, not overlays, bubbles or level changes; AnythingIsBlocked
	/// covers those as well.
	/// </summary>
	public static bool TouchIsBlocked()
	{
		return BlockTouchEventsForScript;
	}

	/// <summary>
	/// Asks NCGUI at most once per frame and reuses the answer through overlayIsActiveCache;
	/// IsAnyBubbleActive and IsAnyDialogueChoiceActive follow the same pattern.
	/// </summary>
	public static bool IsAnyOverlayActive()
	{
		if (overlayIsActiveCache != 2)
			{
			if (overlayIsActiveCache == 1)
				{
				return true;
				}
			else
				{
				return false;
				}
			}

		if (NCGUI.isAnyOverlayActive())
		{
			overlayIsActiveCache = 1;
			return true;
		}

        overlayIsActiveCache = 0;
		return false;
	}

	public static bool IsAnyBubbleActive()
	{
		if (bubbleIsActiveCache != 2)
			{
			if (bubbleIsActiveCache == 1)
				{
				return true;
				}
			else
				{
				return false;
				}
			}

		if (NCGUI.IsBubbleActive())	
		{
			bubbleIsActiveCache = 1;
			return true;
		}

        bubbleIsActiveCache = 0;
		return false;
	}

	public static bool IsAnyDialogueChoiceActive()
	{
		if (choiceIsActiveCache != 2)
			{
			if (choiceIsActiveCache == 1)
				{
				return true;
				}
			else
				{
				return false;
				}
			}

		if (NCGUI.IsDialogueChoiceActive())
		{
			choiceIsActiveCache = 1;
			return true;
		}

        choiceIsActiveCache = 0;
		return false;
	}

	/// <summary>
	/// True when the script block, a pending level change, an overlay, a bubble or a dialogue
	/// choice is active. The result is cached for the frame, so a block set later in the same frame
	/// is seen only from the next Update.
	/// </summary>
	public static bool AnythingIsBlocked()
	{
		if (anythingIsBlockedCache != 2)
			{
			if (anythingIsBlockedCache == 1)
				{
				return true;
				}
			else
				{
				return false;
				}
			}

		if (BlockTouchEventsForScript || blockForLevelChange || IsAnyOverlayActive() || IsAnyBubbleActive() || IsAnyDialogueChoiceActive())
		{
			anythingIsBlockedCache = 1;
			return true;
		}
		
		anythingIsBlockedCache = 0;
		return false;
	}

	/// <summary>
	/// Drops all queued steps but keeps the step already taken out in
	/// objectInGeneralAnimationQueue; ResetObjectInAnimationQueue clears that one.
	/// </summary>
	public void ClearGeneralAnimationQueue()
	{
		generalAnimationQueue.Clear();
		queueDirty = true;
	}

	/// <summary>
	/// Forgets the pending step and zeroes the timer, so the next Update takes the next queued step
	/// straight away.
	/// </summary>
	public void ResetObjectInAnimationQueue()
	{
		objectInGeneralAnimationQueue = null;
		timerForGeneralAnimationQueue = 0.0f;
	}

	/// <summary>
	/// Steps run in the order they are added; the dirty flag lets GetQueueDirty report the change.
	/// </summary>
	public void AddToGeneralAnimationQueue(AnimationStep toAdd)
	{
		generalAnimationQueue.Enqueue(toAdd);
		queueDirty = true;
	}
	
	public void ClearAfterMovementAnimationQueue()
	{
	}
	
	/// <summary>
	/// Uses the general queue, so these steps are mixed with the general ones in plain add order.
	/// </summary>
	public void AddToAfterMovementAnimationQueue(AnimationStep toAdd)
	{
		AddToGeneralAnimationQueue(toAdd);
	}

	public int NoOfAnimationQueueItems()
	{
		return generalAnimationQueue.Count;
	}

	public AnimationStep[] GetGeneralAnimationQueueItems()
	{
		return generalAnimationQueue.ToArray();
	}
	
	public AnimationStep[] GetAfterMovementAnimationQueueItems()
	{
		AnimationStep[] toReturn = new AnimationStep[0];
		return toReturn;
	}

	/// <summary>
	/// The pending step is released on the next Update, because 0.001 does not pass the above-0.001
	/// check there.
	/// </summary>
	public void CutTimeFromAnimationQueue(string ident)
	{
		// Cut the time to the minimum to make the function call happen, if the timer is still active
		timerForGeneralAnimationQueue = 0.001f;
	}

	public AnimationStep[] GetDoneItems()
	{
		AnimationStep[] doneItemsList = null;
		return doneItemsList;
	}

	/// <summary>
	/// Freezes the queue. It is set while a level change or quit is pending, and OnLevelWasLoaded
	/// lifts it.
	/// </summary>
	public void BlockQueueUnsuspend()
	{
		blockQueueUnsuspend = true;
	}

	public void UnblockQueueUnsuspend()
	{
		blockQueueUnsuspend = false;
	}

	/// <summary>
	/// Read-and-clear: returns true once after any add or clear, then false until the next change.
	/// </summary>
	public bool GetQueueDirty()
	{
		bool returnValue = queueDirty;
		queueDirty = false;
		return returnValue;
	}

	/// <summary>
	/// Marks that a drag ended this frame, so Update does not also treat the release as a click on
	/// an object. Update resets it at the start of the next frame in which input is read.
	/// </summary>
	public void SetJustDisabledDragging()
	{
		justDisabledDragging = true;
	}

	public int GetNoOfItemsInQueues()
	{
		return generalAnimationQueue.Count;
	}

	public int GetQueueCount()
	{
		return generalAnimationQueue.Count;
	}

	/// <summary>
	/// Requests a level change. When justMadeDetector or justBecamePrivateer is set, the target is
	/// stored as LevelToLoadAfterwards and level 29 loads instead, with cutscene 5 the first time
	/// and cutscene 6 once hlFiveSeen is set. Otherwise, a stored LevelToLoadAfterwards replaces
	/// the requested level once. Example: LoadLevelForApp(12) with justMadeDetector set loads 29; a
	/// later LoadLevelForApp(7) then loads 12 and resets the setting to 0.
	/// </summary>
	public void LoadLevelForApp(int level, bool whiteWipe = false, float time = 1.0f)
	{
        // A request for level 0, or a call with no FunctionCalls yet, skips the redirection.
        if (level != 0 && theCalls)
        {
            if (theCalls.GetFlag("justMadeDetector") == true)
            {
                theCalls.SetFlag("justMadeDetector", false);
                theCalls.SetValueForSetting("LevelToLoadAfterwards", level);

                if (theCalls.GetFlag("hlFiveSeen") == true)
                {
                    theCalls.SetValueForSetting("cutscene", 6);
                }
                else
                {
                    theCalls.SetValueForSetting("cutscene", 5);
                    theCalls.SetFlag("hlFiveSeen", true);
                }

                // go to the cutscene level first, the target level is loaded afterwards
                level = 29;
            }
            else if (theCalls.GetFlag("justBecamePrivateer"))
            {
                theCalls.SetFlag("justBecamePrivateer", false);
                theCalls.SetValueForSetting("LevelToLoadAfterwards", level);

                if (theCalls.GetFlag("hlFiveSeen") == true)
                {
                    theCalls.SetValueForSetting("cutscene", 6);
                }
                else
                {
                    theCalls.SetValueForSetting("cutscene", 5);
                    theCalls.SetFlag("hlFiveSeen", true);
                }

                level = 29;
            }
            else
            {
                int afters = theCalls.GetValueForSetting("LevelToLoadAfterwards");

                if (afters != 0)
                {
                    level = afters;
                    theCalls.SetValueForSetting("LevelToLoadAfterwards", 0);
                }
            }
        }

		// Time scale goes back to 1 so that the delayed Invoke of DoLevelSwitch, which runs on
		// scaled time, also fires from a paused state.
		Time.timeScale = 1.0f;
		blockForLevelChange = true; // has to cycle true to reset to false
		BlockTouchEventsForScript = false;
		loadedLevel = PersistentScript.GetLoadedLevel();
		previousLevel = loadedLevel;
		DeactivateAllTutorials();
		
		if (theCalls == null)
		{
			theCalls = gameObject.GetComponent<FunctionCalls>();
		}
		if (theCalls != null)
		{
            // When no level is loaded yet (0), there is no wipe and no inventory refresh, and the
            // switch below happens at once.
            if (loadedLevel != 0)
            {
                // scene switch wipe
                if (level != 1)
                {
                    theCalls.DoWipe("fade", 1.3333334f, true, whiteWipe);
                }
                else
                {
                    // slower, so the title has time to load before this wipe
                    theCalls.DoWipe("fade", 8.0f, true, whiteWipe);
                }
            }
        
			if (loadedLevel != 0)
				{
				theCalls.RefreshInventorySaveAndDisplay();
				}
		}
		
		FadeOutBackgroundMusic();

		justSwitchingLevels = true;
		nextLevel = level;
		BlockQueueUnsuspend();
		ClearGeneralAnimationQueue();
		ResetObjectInAnimationQueue();

		StopNellyMovement();
		
		if (theAppInfos != null)
		{
			theAppInfos.SaveCurrentSettings();
		}

		// -1 makes the script-block code in Update read the level from PersistentScript until
		// OnLevelWasLoaded sets it.
		levelCache = -1;
		NCGUI.TrashTheOverlay();

		if (theAppInfos && loadedLevel != 0 && level != 1)
			{
			theAppInfos.SwitchToLevelChangeSound();
			}

        // Delay before the scene load: none when nothing is loaded yet, 0.3 seconds for level 1,
        // and otherwise time seconds (1 by default) so the wipe and music fade can run.
        if (loadedLevel == 0)
        {
            DoLevelSwitch();
        }
        else if (level != 1)
        {
            Invoke("DoLevelSwitch", time);
        }
        else
        {
            // quick switch to title
            Invoke("DoLevelSwitch", 0.3f);
        }
	}

	/// <summary>
	/// Runs after the delay set by LoadLevelForApp. It purges overlays, subtitles and the queue,
	/// raises Unreg, resets the inventory, GUI and FunctionCalls state, hides the pickers and then
	/// loads nextLevel. A nextLevel outside 0 to the level count minus one loads no scene.
	/// </summary>
	private void DoLevelSwitch()
	{
		NCConsoleInputModule.ClearOverlays();
		NCGUI.PurgeSubtitles();
		NCGUI.PurgeSpokenSubtitles();
		ClearGeneralAnimationQueue();
		ResetObjectInAnimationQueue();

		UnityEngine.Resources.UnloadUnusedAssets();

		if (nextLevel < PersistentScript.GetCountOfAllLevels() && nextLevel >= 0)
		{
			BlockTouchEvents = true;
			blockEvents = true;	// Blocks the level unregister/register events from triggering dialogue
			if (Unreg != null)
			{
				Unreg();
			}
			GameObject mainCameraGO = gameObject;
			if (mainCameraGO != null)
			{
				if (theInventory == null)
				{
					theInventory = mainCameraGO.GetComponent<Inventory>();
				}
				if (theInventory != null)
				{
					theInventory.alreadyInitialized = false;
					theInventory.Reset();
				}
				if (theGui == null)
				{
					theGui = mainCameraGO.GetComponent<Gui>();
				}
				if (theGui != null)
				{
					theGui.MakeCursorInactive();
					theGui.NewLevelLoaded();
					theGui.ResetNelly();	
				}
				if (theAppInfos == null)
				{
					theAppInfos = mainCameraGO.GetComponent<PersistentScript>();
				}
				// Levels 0 and 42 are not stored as currentLevel or previousRoom.
				if ((theAppInfos != null) && (nextLevel != 0) && (nextLevel != 42))
				{
					theAppInfos.SetSetting("previousRoom", loadedLevel);
					theAppInfos.SetSetting("currentLevel", nextLevel);
				}
				if (theCalls == null)
				{
					theCalls = mainCameraGO.GetComponent<FunctionCalls>();
				}
				// Reset the BackgroundObject variable in the FunctionCalls class
				if (theCalls != null)
				{
					theCalls.ResetBackgroundObject();
					theCalls.ResetProtagonist();
					theCalls.ClearObjectCache();
				}
			}
			if (displayingPicker || displayingExitPicker || displayingNPCPicker)
			{
				HideThePicker();
			}
			// Scene references are reset so they are looked up again in the new scene; thePicker
			// and theExitPicker are recreated by InitializePicker when next needed.
			bgc = null;
			thePicker = null;
			thePickerMO = null;
			theExitPicker = null;
			theExitPickerMO = null;
			BlockTouchEvents = true;
			blockEvents = false;
			inputBlockedForPickerOrLevelSwitch = false; 
			loadedLevel = 0;
			theCamera = null;
			if (TouchPlatform)
			{
				// on touch platforms everything except 42 and 0 goes through the loading level 40
				if (nextLevel != 42 && nextLevel != 0)
				{
					nextLevel = 40;
				}
			}
			else
			{
				// On non-touch platforms, a full garbage collection runs before the load.
				System.GC.Collect();	
			}
			SceneManager.LoadScene(nextLevel);
		}
	}

	/// <summary>
	/// Unity calls this after each scene load. blockForLevelChange, the camera and the region cache
	/// are refreshed for every level. Reopening input, resetting emptyTimer and the language flag,
	/// and waiting again for walkways apply only to levels other than 0.
	/// </summary>
	private void OnLevelWasLoaded()
	{
		levelCache = PersistentScript.GetLoadedLevel();

		blockForLevelChange = false;

		if (levelCache != 0)
			{
			// hack for fade-in
			justSwitchingLevels = false;
			justStartingNewLevel = true;

			UnblockQueueUnsuspend();
			emptyTimer = 6.0f;
			JustChangedLanguage = false;
			timerForBlockTouchEventsForScript = 0.0f;
			BlockTouchEvents = false;

			if (theGui)
				{
				theGui.deactivateHints = false;
				theGui.ChangeToRegularCursorIfNotMovieActive();
				}
			}

		if (theAppInfos)
			{
			theAppInfos.EndLevelChangeSound();
			}

		theCamera = Camera.main;
		IsNotARegionCache.Clear();
	}

	/// <summary>
	/// Ducks the current background's music to volume 0 over 0.75 seconds; nothing happens when no
	/// background is found.
	/// </summary>
	private void FadeOutBackgroundMusic()
	{
		if (bgc == null)
		{
			bgc = GetBackground();
		}
		if (bgc)
		{
            bgc.ForceDuckToVolume(0.0f, 0.75f);
		}
	}

	/// <summary>
	/// Loads the level after the current one, or level 1 when the current level is 0 or the last
	/// one. Example: with 30 levels and level 29 loaded, 29 + 1 is not below 30, so level 1 loads.
	/// </summary>
	public void LoadNextLevelForApp()
	{
		int nextLevel = 1;

		if (loadedLevel == 0)
		{
			loadedLevel = PersistentScript.GetLoadedLevel();
		}

		if ((loadedLevel > 0) && ((loadedLevel + 1) < PersistentScript.GetCountOfAllLevels()))
		{
			nextLevel = loadedLevel + 1;
		}

		LoadLevelForApp(nextLevel);
	}

	/// <summary>
	/// Shuts down like a level change but loads no scene. It wipes the screen, fades the music,
	/// freezes and clears the queue, blocks script input, saves unless the level is 0, raises
	/// Unreg, and resets the inventory, GUI and FunctionCalls state. It ends by calling
	/// NCGUI.ApplicationQuit.
	/// </summary>
	public void QuitApp()
	{
		blockForLevelChange = true; // has to cycle true to reset to false
		if (theCalls == null)
		{
			theCalls = gameObject.GetComponent<FunctionCalls>();
		}
		if (theCalls != null)
		{
			// scene switch wipe
			theCalls.DoWipe("fade", 4.0f / 3.0f, true, false);
		}
		FadeOutBackgroundMusic();
		justSwitchingLevels = true;

		loadedLevel = PersistentScript.GetLoadedLevel();

		BlockQueueUnsuspend();
		ClearGeneralAnimationQueue();
		ResetObjectInAnimationQueue();
		SetBlockTouchEventsForScript(true);
	
		if (theAppInfos != null && loadedLevel != 0)	// never save a level of zero
		{
			theAppInfos.SaveCurrentSettings();
		}

		ClearGeneralAnimationQueue();
		ResetObjectInAnimationQueue();
	
		BlockTouchEvents = true;
		blockEvents = true;	// Blocks the level unregister/register events from triggering dialogue
		if (Unreg != null)
		{
			Unreg();
		}
		GameObject mainCameraGO = gameObject;
		if (mainCameraGO != null)
		{
			if (theInventory == null)
			{
				theInventory = mainCameraGO.GetComponent<Inventory>();
			}
			if (theInventory != null)
			{
				theInventory.alreadyInitialized = false;
				theInventory.Reset();
			}
			if (theGui == null)
			{
				theGui = mainCameraGO.GetComponent<Gui>();
			}
			if (theGui != null)
			{
				// This hides any 2D animation that's still being displayed
				if (theGui.GetActiveMode() != Gui.activeMode.Nothing)
				{
					theGui.StopDisplayOfAnything();
				}
				theGui.HideTutorialNote();
				theGui.ChangeToRegularCursor();
				theGui.NewLevelLoaded();
			}

			if (theCalls == null)
			{
				theCalls = mainCameraGO.GetComponent<FunctionCalls>();
			}
			// Reset the BackgroundObject variable in the FunctionCalls class
			if (theCalls != null)
			{
				theCalls.ResetBackgroundObject();
				theCalls.ResetProtagonist();
				theCalls.ClearObjectCache();
			}

			if (loadedLevel != 0)
				{
				theAppInfos.SetSetting("currentLevel", loadedLevel);
				}

			if (displayingPicker || displayingExitPicker || displayingNPCPicker)
				{
				HideThePicker();
				}
			bgc = null;
			// Leave input blocked till quitting
			BlockTouchEvents = true;
			blockEvents = false;
			inputBlockedForPickerOrLevelSwitch = false; 
			loadedLevel = 0;
		}
		NCGUI.ApplicationQuit();
	}
	
	/// <summary>
	/// Finds the protagonist by name, sets it to Idle, suspends and disables its MoveObject, and
	/// stops the background's size controller. Nothing happens when the protagonist is not in the
	/// scene.
	/// </summary>
	public void StopNellyMovement()
	{
		GameObject nelly = GameObject.Find(Protagonist);
		if (nelly)
		{
			theCalls.ChangeAnimationOfObject("Idle", nelly, false);
			MoveObject mvObj = nelly.GetComponent<MoveObject>();
			if (mvObj)
			{
				mvObj.Suspend();
				mvObj.enabled = false;
			}
			if (bgc == null)
			{
				bgc = GetBackground();
			}
			if (bgc)
			{
				bgc.StopSizeController();
			}
		}
	}

	public void SwitchInputTo(InputMethod i)
	{
		switch (i)
		{
		case InputMethod.Touch:
			break;

		case InputMethod.Mouse:
			break;

		case InputMethod.Keyboard:
			break;

		case InputMethod.GamePad:
			break;

		default:
			break;
				
		}
	}

	/// <summary>
	/// Hands a gamepad left click to Update. The position marks the click as pending, and the
	/// object is used in place of a raycast hit on the next Update on gamepad platforms.
	/// </summary>
	public void DoLeftClick(Vector3 position, GameObject o)
	{
		DeactivateMousePointer();
		givenLeftClickPosition = position;
		givenObject = o;
	}

	/// <summary>
	/// Like DoLeftClick, but it also enables dragging on the object's ObjectInteractive and
	/// remembers the object as givenDraggingObject, which ClickInDirectionSimulatedMouse then
	/// moves.
	/// </summary>
	public void DoLeftClickDragging(Vector3 position, GameObject o)
	{
		DeactivateMousePointer();
		givenLeftClickPosition = position;
		givenDraggingObject = o;
		if (givenDraggingObject)
		{
			ObjectInteractive givenDraggingOI = givenDraggingObject.GetComponent<ObjectInteractive>();
			if (givenDraggingOI != null)
			{
				givenDraggingOI.EnableDragging();
			}
		}
		givenObject = o;
	}

	/// <summary>
	/// Hands a gamepad right click to Update after dropping any selected inventory item and
	/// resetting the cursor.
	/// </summary>
	public void DoRightClick(Vector3 position, GameObject o)
	{
		if (theAppInfos != null)
        {
            theAppInfos.SetActiveInventory(string.Empty);
        }
		if (theGui != null)
		{
			theGui.ChangeToRegularCursor();
		}
		DeactivateMousePointer();
		givenRightClickPosition = position;
		givenObject = o;
	}

	/// <summary>
	/// Moves the gamepad-dragged object by a tenth of direction in world units; for example,
	/// direction (1, -0.5) moves it by (0.1, -0.05). The call is ignored while anything is blocked.
	/// </summary>
	public void ClickInDirectionSimulatedMouse(Vector2 direction)
	{
		if (AnythingIsBlocked())
		{
			return;
		}

		DeactivateMousePointer();

		if (givenDraggingObject)
		{
			givenDraggingObject.transform.position = givenDraggingObject.transform.position + (new Vector3(direction.x / 10f, direction.y / 10f, 0));
		}
	}

	/// <summary>
	/// Ends a gamepad drag: it disables dragging on the object, clears both drag references, marks
	/// the drag as just ended and returns focus to the protagonist.
	/// </summary>
	public void StopDraggingGamePad()
	{
		DeactivateMousePointer();

		// release the dragged object first, regardless of state
		if (givenDraggingObject)
		{
			ObjectInteractive givenDraggingOI = givenDraggingObject.GetComponent<ObjectInteractive>();
			if (givenDraggingOI != null)
			{
				givenDraggingOI.DisableDragging();
			}
		}

		SetDraggingObject(null);
		givenDraggingObject = null;

		SetJustDisabledDragging();

		NCConsoleInputModule.SimulateMouse = false;
		NCConsoleInputModule.StaticFocusToNelly();
	}

	/// <summary>
	/// Forwards a directional gamepad move to the background. It looks the background up through
	/// the cached bgc, GetBackground, FindBackgroundClassInteractive and finally
	/// FindBackgroundObject. Nothing happens when no background is found or input is blocked.
	/// </summary>
	public void ClickInDirection(Vector2 direction)
	{
		if (AnythingIsBlocked())
		{
			return;
		}

		DeactivateMousePointer();
	
		BackgroundClassInteractive theBackground = null;

		if (bgc == null)
		{
			theBackground = GetBackground();
		}
		else
		{
			theBackground = bgc;
		}

		if (theBackground == null)
		{
			theBackground = theCalls.FindBackgroundClassInteractive();

			// try again
			if (theBackground == null)
			{
				GameObject bgGO = theCalls.FindBackgroundObject();
				if (bgGO)
					{
					theBackground = bgGO.GetComponent<BackgroundClassInteractive>();
					}
			}
		}

		if (theBackground)
		{
			theBackground.ClickInDirection(direction);
		}	
	}

	//-------------------------------------------------------------------------

	private void ShowThePicker(float xcoord, float ycoord)
	{
		// Opens the object picker at the hit point. It does nothing while an object is dragged,
		// inside the touch click window, while this picker already shows, or within 0.5 seconds of
		// the last hide. currentObjectPos keeps the world hit point at depth 22 so Update can
		// re-place the picker every frame.
		if (draggingOI != null && draggingObject != null)
		{
			return;
		}
		if (TouchPlatform)
			{
			if (touchClickTimer > 0.01f)
				{
				return;
				}
			}
		else if (PersistentScript.WindowsPlatformWithTouch)
		{
				DeactivateMousePointer();
		}

		if (thePickerMO == null || thePicker == null)
		{
			InitializePicker();
		}

        if (!displayingPicker && blockPickerTime <= 0)
		{
			currentObjectPos = BackgroundLevel;
			currentObjectPos.x = xcoord;
			currentObjectPos.y = ycoord;
			thePicker.SetActive(true);
			currentPickerPos = PositionForPicker(xcoord, ycoord);
			thePickerMO.SetTargetPosition(currentPickerPos, true);
			if (TouchPlatform && !PersistentScript.Tablet)
			{
				thePickerMO.SetTargetSize(iPhoneSize, true);	
			}
			thePickerMO.MakeVisible();
			thePickerMO.Unsuspend();
			displayingPicker = true;
		}
	}

	/// <summary>
	/// Same gating and placement as ShowThePicker, but for the character picker, which sets
	/// displayingNPCPicker.
	/// </summary>
	private void ShowTheNPCPicker(float xcoord, float ycoord)
	{
		if (draggingOI != null && draggingObject != null)
		{
			return;
		}
		if (TouchPlatform)
		{
			if (touchClickTimer > 0.01f)
			{
				return;
			}
		}
		else if (PersistentScript.WindowsPlatformWithTouch)
		{
			DeactivateMousePointer();
		}

		if (thePickerMO == null || thePicker == null)
		{
			InitializePicker();
		}

		if (!displayingNPCPicker && blockPickerTime <= 0)
		{
			currentObjectPos = BackgroundLevel;
			currentObjectPos.x = xcoord;
			currentObjectPos.y = ycoord;
			theNPCPicker.SetActive(true);
			currentPickerPos = PositionForPicker(xcoord, ycoord);
			theNPCPickerMO.SetTargetPosition(currentPickerPos, true);
			if (TouchPlatform && !PersistentScript.Tablet)
			{
				theNPCPickerMO.SetTargetSize(iPhoneSize, true);	
			}
			theNPCPickerMO.MakeVisible();
			theNPCPickerMO.Unsuspend();
			displayingNPCPicker = true;
		}
	}

	/// <summary>
	/// Exit version of ShowThePicker; it shows the exit picker and sets displayingExitPicker.
	/// </summary>
	private void ShowTheExitPicker(float xcoord, float ycoord, Vector3 exitVector)
	{
		if (draggingOI != null && draggingObject != null)
		{
			return;
		}
		if (TouchPlatform)
		{
			if (touchClickTimer > 0.01f)
			{
				return;
			}
		}
		else if (PersistentScript.WindowsPlatformWithTouch)
		{
			DeactivateMousePointer();
		}

		if (theExitPickerMO == null || theExitPicker == null)
		{
			InitializePicker();
		}

		if (!displayingExitPicker && blockPickerTime <= 0)
		{
			currentObjectPos = BackgroundLevel;
			currentObjectPos.x = xcoord;
			currentObjectPos.y = ycoord;
			theExitPicker.SetActive(true);
			currentPickerPos = PositionForExitPicker(xcoord, ycoord, exitVector);
			theExitPickerMO.SetTargetPosition(currentPickerPos, true);
			if (TouchPlatform && !PersistentScript.Tablet)
			{
				theExitPickerMO.SetTargetSize(iPhoneSize, true);
			}
			theExitPickerMO.MakeVisible();
			theExitPickerMO.Unsuspend();
			displayingExitPicker = true;
		}
	}

	/// <summary>
	/// Hides all three pickers together, makes each MoveObject invisible and clears the anchors,
	/// then starts the 0.5 second blockPickerTime so the same click cannot reopen one. Nothing
	/// happens when no picker is displayed.
	/// </summary>
	private void HideThePicker()
	{
		if (thePickerMO == null || thePicker == null || theExitPickerMO == null || theExitPicker == null || theNPCPickerMO == null || theNPCPicker == null)
		{
			InitializePicker();
		}
		if (displayingPicker || displayingExitPicker || displayingNPCPicker)
		{
			blockPickerTime = 0.5f;
			thePicker.SetActive(false);
			theNPCPicker.SetActive(false);
			theExitPicker.SetActive(false);
			theNPCPickerMO.MakeInvisible(true);
			theNPCPickerMO.Unsuspend();
			thePickerMO.MakeInvisible(true);
			thePickerMO.Unsuspend();
			theExitPickerMO.MakeInvisible(true);
			theExitPickerMO.Unsuspend();
			displayingPicker = false;
			displayingNPCPicker = false;
			displayingExitPicker = false;
			currentPickerPos = Vector3zero;
			currentObjectPos = Vector3zero;
		}
	}

	/// <summary>
	/// Maps a world point to a picker position. The point is projected at depth 22 to viewport
	/// space, x is clamped to 0.075–0.925, and y is raised to at least 0.06, lifted by 0.02 and
	/// capped at 0.93. The picker is then placed along the camera ray through that viewport point.
	/// </summary>
	private Vector3 PositionForPicker(float xcoord, float ycoord)
	{
		if (theCamera == null)
		{
			theCamera = Camera.main;
		}

		Vector3 screenPos = theCamera.WorldToViewportPoint(new Vector3(xcoord, ycoord, 22));

		if (screenPos.x < 0.075f)
		{
			screenPos.x = 0.075f;
		}

		if (screenPos.x > 0.925f)
		{
			screenPos.x = 0.925f;
		}

		if (screenPos.y < 0.06f)
		{
			screenPos.y = 0.06f;
		}

		// Example: viewport (0.02, 0.95) becomes (0.075, 0.93), and (0.5, 0.03) becomes (0.5,
		// 0.08).
		screenPos.y += 0.02f;
		if (screenPos.y > 0.93f)
		{
			screenPos.y = 0.93f;
		}

		Ray screenPickerRay = theCamera.ViewportPointToRay(screenPos);
		// The ray starts on the near plane, so subtracting nearClipPlane puts the picker about 16
		// units from the camera along that ray.
		Vector3 refRay = screenPickerRay.GetPoint(16f - theCamera.nearClipPlane);

		return refRay;
	}

	/// <summary>
	/// Exit pickers are placed exactly like the others.
	/// </summary>
	private Vector3 PositionForExitPicker(float xcoord, float ycoord, Vector3 turn)
	{
		return PositionForPicker(xcoord, ycoord);
	}

	/// <summary>
	/// Tells whether a tap lies left of the displayed picker's x. Only the first displayed picker,
	/// in the order object, character, exit, is checked, and the method returns false when no
	/// picker shows.
	/// </summary>
	private bool LeftPickerArea(float xcoord, float ycoord)
	{
		if (thePickerMO == null || thePicker == null || theExitPickerMO == null || theExitPicker == null || theNPCPickerMO == null || theNPCPicker == null)
		{
			InitializePicker();
		}

		// just left, we don't need right or both at once or anything.
		if (displayingPicker && thePicker.activeSelf)
		{
			return xcoord < thePickerMO.GetPosition().x;
		}
		if (displayingNPCPicker && theNPCPicker.activeSelf)
		{
			return xcoord < theNPCPickerMO.GetPosition().x;
		}
		if (displayingExitPicker && theExitPicker.activeSelf)
		{
			return xcoord < theExitPickerMO.GetPosition().x;
		}
		return false;
	}

	// The small padding around the picker centre counts as neither left nor right
	private bool LeftOrRightArea(float xcoord, float ycoord)
	{
		if (thePickerMO == null || thePicker == null || theExitPickerMO == null || theExitPicker == null || theNPCPickerMO == null || theNPCPicker == null)
		{
			InitializePicker();
		}

		if (displayingPicker && thePicker.activeSelf)
		{
			// Example: with the picker at x 3.0, a tap at 2.97 lies in the 0.05 dead zone and
			// returns false, while 2.9 or 3.1 returns true; LeftPickerArea then chooses left for
			// 2.9 and right for 3.1.
			if (xcoord < thePickerMO.GetPosition().x - 0.05f || xcoord > thePickerMO.GetPosition().x + 0.05f)
			{
				return true;
			}
		}
		else if (displayingNPCPicker && theNPCPicker.activeSelf)
		{
			if (xcoord < theNPCPickerMO.GetPosition().x - 0.05f || xcoord > theNPCPickerMO.GetPosition().x + 0.05f)
			{
				return true;
			}
		}
		else if (displayingExitPicker && theExitPicker.activeSelf)
		{
			if (xcoord < theExitPickerMO.GetPosition().x - 0.05f || xcoord > theExitPickerMO.GetPosition().x + 0.05f)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Instantiates each missing picker from its prefab and fetches each missing MoveObject;
	/// pickers that already exist are kept, so repeated calls reuse them.
	/// </summary>
	private void InitializePicker()
	{
		if (thePicker == null)
		{
			thePicker = (GameObject)GameObject.Instantiate(ThePickerPrefab);
			thePicker.SetActive(true);
			if (thePickerMO == null)
			{
				thePickerMO = thePicker.GetComponent<MoveObject>();
			}
		}
		if (thePickerMO == null)
		{
			thePickerMO = thePicker.GetComponent<MoveObject>();
		}

		if (theNPCPicker == null)
		{
			theNPCPicker = (GameObject)GameObject.Instantiate(TheCharacterPickerPrefab);
			theNPCPicker.SetActive(true);
			if (theNPCPickerMO == null)
			{
				theNPCPickerMO = theNPCPicker.GetComponent<MoveObject>();
			}
		}
		if (theNPCPickerMO == null)
		{
			theNPCPickerMO = theNPCPicker.GetComponent<MoveObject>();
		}

		if (theExitPicker == null)
		{
			theExitPicker = (GameObject)GameObject.Instantiate(ThePickerExitPrefab);
			theExitPicker.SetActive(true);
			if (theExitPickerMO == null)
			{
				theExitPickerMO = theExitPicker.GetComponent<MoveObject>();
			}
		}
		if (theExitPickerMO == null)
		{
			theExitPickerMO = theExitPicker.GetComponent<MoveObject>();
		}
	}

	// Setter and getter for the "drag" mechanic of the inventory
	public void SetDraggingObject(GameObject dGO)
	{
		// Starting a drag hides the cursor and caches the object's ObjectInteractive; ending it
		// with null restores the regular cursor. theGui is used here without a null check, so it
		// must be set.
		draggingObject = dGO;
		if (dGO == null)
		{
			draggingOI = null;
			theGui.ChangeToRegularCursor();
			theGui.ShowCursor();
		}
		else
		{
			draggingOI = (ObjectInteractive)draggingObject.GetComponent("ObjectInteractive");
			theGui.MakeCursorInvisible();
		}
	}

	public GameObject GetDraggingObject()
	{
		return draggingObject;
	}
	// Using a touch or releasing a finger after touch ends dragging if it happens on a touch enabled device
	public void DragTheObject(RaycastHit hit, PositionAndNameEventArgs posAName, GameObject theObject, bool withGamePad = false)
	{
		// Moves theObject to the hit point in x and y while keeping its z. On real touch input,
		// the drag ends when the last touch phase is Ended; otherwise a left or right click in
		// posAName ends it. Ending disables dragging on the ObjectInteractive and marks the drag
		// as just ended.
		if (TouchPlatform)
		{
			if (Input.touchSupported && Input.touchCount > 0)
			{
				if (lastTouch.phase != TouchPhase.Ended)
				{
					theObject.transform.position = new Vector3(hit.point.x, hit.point.y, theObject.transform.position.z);
				}
				else
				{
					theObject.transform.position = new Vector3(hit.point.x, hit.point.y, theObject.transform.position.z);
					ObjectInteractive theOI = (ObjectInteractive)theObject.GetComponent("ObjectInteractive");
					if (theOI != null)
					{
						theOI.DisableDragging();
					}
					SetDraggingObject(null);
					SetJustDisabledDragging();
				}
			}
			else // Windows Platform Test Mode With Simulated Touches (MOUSE)
			{
				theObject.transform.position = new Vector3(hit.point.x, hit.point.y, theObject.transform.position.z);
				if (posAName.ButtonPressed || posAName.RightClick)
				{
					ObjectInteractive theOI = (ObjectInteractive)theObject.GetComponent("ObjectInteractive");
					if (theOI != null)
					{
						theOI.DisableDragging();
					}
					SetDraggingObject(null);
					SetJustDisabledDragging();
				}
			}
		}
		else
		{
			theObject.transform.position = new Vector3(hit.point.x, hit.point.y, theObject.transform.position.z);
			if (posAName.ButtonPressed || posAName.RightClick)
			{
				ObjectInteractive theOI = (ObjectInteractive)theObject.GetComponent("ObjectInteractive");
				if (theOI != null)
				{
					theOI.DisableDragging();
				}
				SetDraggingObject(null);
				SetJustDisabledDragging();
			}
		}
	}

	/// <summary>
	/// Hides the OS and GUI cursors and records the mouse position, storing outRightTop in place of
	/// an exact zero. When the pointer is already off, the call only refreshes the stored position.
	/// </summary>
	public void DeactivateMousePointer()
	{
		oldMousePosition = Input.mousePosition;
		if (!MousePointerCurrentlyActive)
		{
			return;
		}
		else if (oldMousePosition == BackgroundEventsClass.Vector3zero)
		{
			oldMousePosition = BackgroundEventsClass.outRightTop;
		}

		MousePointerCurrentlyActive = false;
		theGui.MakeCursorInvisible();
		Cursor.visible = false;
	}
	
	private Vector3 oldMousePosition = Vector3zero;
	
	/// <summary>
	/// Brings the mouse pointer back on non-touch platforms and refocuses the console input module
	/// on the protagonist. The recently-used-pad flag is cleared first, even when the pointer is
	/// already on.
	/// </summary>
	public void ReactivateMousePointer()
	{
		if (!TouchPlatform && NCConsoleInputModule.RecentlyUsedPad())
		{
			NCConsoleInputModule.SetRecentlyUsedPad(false);
		}

		if (MousePointerCurrentlyActive)
		{
			return;
		}

		SwitchInputTo(InputMethod.Mouse);

		oldMousePosition = Vector3zero;

		if (!TouchPlatform)
		{
			MousePointerCurrentlyActive = true;
			theGui.ChangeToRegularCursor();

			NCConsoleInputModule.StaticFocusToNelly();
		}
	}
	
	/// <summary>
	/// Hides the mouse-over text and un-glows the cursor. It returns early, leaving the GUI as it
	/// is, when either the text or its object name is empty.
	/// </summary>
	public void DeactivateTooltips()
	{
		if (tooltipString.Equals(string.Empty) || TooltipStringObjectName.Equals(string.Empty))
			{
			return;
			}

		theGui.DisableMouseOver();
		tooltipString = string.Empty;
		TooltipStringObjectName = string.Empty;

		if (MousePointerCurrentlyActive)
		{
			theGui.MakeCursorUnGlow();
		}
	}

	//-------------------------------------------------------------------------

	// Send the received dialogue event out to all subscribed parties
	public void DoDialogueEvent(DialogueEventArgs diArgs)
	{
		// The event is dropped while blockEvents is set, when diArgs is null, or when nobody has
		// subscribed.
		if (!blockEvents)
		{
			if ((diArgs != null) && (Dialogue != null))
			{
				Dialogue(diArgs);
			}
		}
	}

	//-------------------------------------------------------------------------

	// There should only be one BackgroundClassInteractive object in the scene.
	private BackgroundClassInteractive GetBackground()
	{
		// Looks for the background first through FunctionCalls, then through every object tagged
		// BackgroundTag, and returns the first BackgroundClassInteractive found, or null.
		BackgroundClassInteractive theBackground = null;
		if (theBackground == null)
		{
			GameObject bgGO = theCalls.FindBackgroundObject();
			if (bgGO)
				{
				theBackground = bgGO.GetComponent<BackgroundClassInteractive>();
				}
		}

		if (theBackground)
		{
			return theBackground;
		}

		bool foundFlag = false;
		// find background	
		GameObject[] objectPool = GameObject.FindGameObjectsWithTag (BackgroundTag); 
		if (objectPool != null && !foundFlag)
		{
			int poolSize = objectPool.Length;
			if (poolSize > 0)
			{
				for (int i = 0; i < poolSize; i++)
				{
					if(!foundFlag)
					{
						GameObject go = objectPool[i];
						if (go != null)
						{
							theBackground = go.GetComponent<BackgroundClassInteractive>();
							if (theBackground != null)
							{
								foundFlag = true;
							}
						}
					}
				}
			}
		}
		
		return theBackground;
	}
	
	/// <summary>
	/// True for any of the three exit tags; false for null.
	/// </summary>
	private bool IsExit(GameObject objectInFocus)
	{
		if (objectInFocus)
			{
			return (objectInFocus.CompareTag(BackgroundEventsClass.ExitTag)
					|| objectInFocus.CompareTag(BackgroundEventsClass.WalkbehindAndExitTag)
					|| objectInFocus.CompareTag(BackgroundEventsClass.RegionAndExitTag));
			}
		else
			{
			return false;
			}
	}

	/// <summary>
	/// True for either of the two NPC tags; false for null.
	/// </summary>
	private bool IsNPC(GameObject objectInFocus)
	{
		if (objectInFocus)
		{
			return (objectInFocus.CompareTag(BackgroundEventsClass.NPCTag) || objectInFocus.CompareTag(BackgroundEventsClass.NPCandWalkbehindTag));
		}
		else
		{
			return false;
		}
	}

	/// <summary>
	/// Region-like tags are RegionTag, RegionAndExitTag, MovieScreenTag, OverlayTag and
	/// MinigameBackground. On non-touch platforms only negative answers are cached, keyed by name,
	/// so objects sharing a name share the answer until the next level load.
	/// </summary>
	private bool IsRegion(GameObject objectInFocus, string objectInFocusName)
	{
		// On non-touch platforms the names of objects known not to be regions are cached.
		if (!TouchPlatform)
			{
			if (IsNotARegionCache.Contains(objectInFocusName))
				{
				return false;
				}

			if (objectInFocus)
				{
				bool isRegion = objectInFocus.CompareTag(BackgroundEventsClass.RegionTag)
						|| objectInFocus.CompareTag(BackgroundEventsClass.RegionAndExitTag)
						|| objectInFocus.CompareTag(BackgroundEventsClass.MovieScreenTag)
						|| objectInFocus.CompareTag(BackgroundEventsClass.OverlayTag)
						|| objectInFocus.CompareTag(BackgroundEventsClass.MinigameBackground);

				if (!isRegion)
					{
					IsNotARegionCache.Add(objectInFocusName);
					}

				return isRegion;
				}
			}
		else
			{
			return objectInFocus.CompareTag(BackgroundEventsClass.RegionTag)
						|| objectInFocus.CompareTag(BackgroundEventsClass.RegionAndExitTag)
						|| objectInFocus.CompareTag(BackgroundEventsClass.MovieScreenTag)
						|| objectInFocus.CompareTag(BackgroundEventsClass.OverlayTag)
						|| objectInFocus.CompareTag(BackgroundEventsClass.MinigameBackground);
			}
		return false;
	}

	// This is the main loop for all BackgroundClassInteractive touch-sensitive behaviour.
	// Each frame it checks to see if touch or mouse click is available and if so, which object
	// has been clicked. Then it does further action.
	private void Update()
	{
		// The blocking caches are reset once per frame.
		anythingIsBlockedCache = 2; // init
		bubbleIsActiveCache = 2;
		overlayIsActiveCache = 2;
		choiceIsActiveCache = 2;

		// The rest of Update waits until the background says its walkways are ready after a level
		// start or rebuild; the animation queue is held back as well.
		walkwaysReady = true;
		if (justStartingNewLevel || rebuildingWalkwaysNow)
		{
			walkwaysReady = false;
			if (bgc == null)
			{
				bgc = GetBackground();
			}

			if (bgc)
			{
				if (bgc.AreWalkwaysReady())
				{
					walkwaysReady = true;
					justStartingNewLevel = false;
					rebuildingWalkwaysNow = false;
				}
			}
		}
		if (walkwaysReady)
		{
			theDeltaTime = Time.deltaTime;
			bool isTouchPlatform = TouchPlatform;
			// touchClickTimer only counts down on touch platforms, where TouchPlatformClickTimer
			// sets it.
			if (isTouchPlatform)
			{
				touchClickTimer -= theDeltaTime;
			}

			bool activeEventsNormally = true;
			if (theGui)
				{
					// Scene clicks and tooltips need the GUI to be in mode Nothing.
					activeEventsNormally = (theGui.GetActiveMode() == Gui.activeMode.Nothing);
				}

			// Input is read only when neither the 0.3 second BlockInput window nor a level change
			// is active; the tooltip, script-block, picker and queue parts after this block still
			// run.
			if (!inputBlockedForPickerOrLevelSwitch && !blockForLevelChange)
			{
				bool overlayIsActive = IsAnyOverlayActive();
				// click depression reset
				justDisabledDragging = false;
				buttonPressed = false;
				rightButtonPressed = false;
			
				if (blockPickerTime > 0)
				{
					blockPickerTime -= theDeltaTime;
				}
			
				if (loadedLevel == 0)
				{
					loadedLevel = PersistentScript.GetLoadedLevel();
				}

				// Input handling

				bool clickedOkay = false;

				if (isTouchPlatform)
				{
					// Touch input counts only on touch platforms, and only the first touch is read
					// below.
					clickedOkay = Input.touchSupported && Input.touchCount > 0;

					if (clickedOkay)
						{
						SwitchInputTo (InputMethod.Touch);						
						}
				}

				bool doByScript = false;

				if (GamePadPlatform)
				{
					// A nonzero given position means DoLeftClick or DoRightClick handed over a
					// click; a left click wins when both are pending.
					bool isPosable = givenLeftClickPosition != Vector3zero;
					bool isPoseable = givenRightClickPosition != Vector3zero;
					doByScript = isPosable || isPoseable;

					if (doByScript)
						{
						// a gamepad click was handed over via DoLeftClick / DoRightClick
						SwitchInputTo(InputMethod.GamePad);
			
						if (isPosable)
						{
							buttonPressed = true;
						}
						else if (isPoseable)
						{
							rightButtonPressed = true;
						}
		
						DeactivateMousePointer();
						}
					}
				
				if (!doByScript)
				{
					if (clickedOkay)
					{
						NCGUI.bUsePickerFrame = true;
						lastTouch = Input.GetTouch(0);
						fingerOnScreen = true;
		
						// Disable dragging mechanic when the finger leaves the screen
						if (draggingOI != null && lastTouch.phase == TouchPhase.Ended)
						{
							draggingOI.DisableDragging();
							draggingObject = null;
							draggingOI = null;
							justDisabledDragging = true;
						}
						else
						{
							lastUpdateTouch = true;
						}
					
						DeactivateMousePointer();
					}
					else
					{
						// Disable dragging mechanic if finger removed from screen
						if (lastUpdateTouch && draggingOI != null)
						{
							draggingObject = null;
							draggingOI = null;
							justDisabledDragging = true;
						}
					
						// GetMouseButtonDown is true only on the frame the button goes down, so
						// holding a button gives a single click.
						buttonPressed = Input.GetMouseButtonDown(0);
						rightButtonPressed = Input.GetMouseButtonDown(1);
						fingerOnScreen = false;
						fingerLifted = true;
		
						if (!MousePointerCurrentlyActive)
						{
							// While the pointer is hidden, any click brings it back; with the
							// picker override enabled, only a right click does.
							if (!PersistentScript.EnablePickerOverride)
							{
								if (buttonPressed || rightButtonPressed)
								{
									ReactivateMousePointer();
								}
							}
							else if (rightButtonPressed) 
							{
								// Right-click reactivates the cursor
								ReactivateMousePointer();
							}
						}
						lastUpdateTouch = false;
					}
				}

				// KEYBOARD and GAMEPAD
				bool alreadyHorribleMessedUp = false;

				// alreadyHorribleMessedUp lets at most one Escape action be taken per frame across
				// the branches below.
				if (KeyboardPlatform)
					{
					bool enterKeyPressed = Input.GetKeyDown(KeyCode.Return);

					// With an overlay open, keys act on the overlay. Space fires hotspot hints
					// unless the file or pause panel is shown. Escape closes the pause menu or
					// backs out of an open panel. Enter dismisses a tutorial or answers the
					// overwrite warning.
					if (overlayIsActive)
						{
						if (!BlockTouchEvents && !BlockTouchEventsForScript)
							{
							if (Input.GetKeyDown(KeyCode.Space))
								{
								if (!GameObject.Find(BackgroundEventsClass.FilePanelOverlay) && !GameObject.Find(BackgroundEventsClass.PauseMenuOverlay))
									{
									NCGUI.FireOverlayHotspotHints();
									}
								}

							if (Input.GetKeyDown(KeyCode.Escape) && !alreadyHorribleMessedUp)
								{
								GameObject nceg = GameObject.Find(BackgroundEventsClass.NCootalotGUI);
								if (nceg)
									{
									NCGUI ncegNcegComponent = nceg.GetComponent<NCGUI>();
									if (ncegNcegComponent && !GameObject.Find(BackgroundEventsClass.CreditsOverlayFromVolcano))
										{
										if (GameObject.Find(BackgroundEventsClass.PauseMenuOverlay))
											{
											// unpause
											theAppInfos.SwitchToUnpausedSound();
											ncegNcegComponent.TrashOverlay();
											}
										else
											{
											GameObject fpo = GameObject.Find (FilePanelOverlay);
											if (fpo)
												{
												NCGUIDialogWindow ncguiFpoComponent = fpo.GetComponent<NCGUIDialogWindow>();
												if (ncguiFpoComponent)
													{
													ncguiFpoComponent.FreeImageMemory();
													}
												}
											// Extras menu overlay Escape
											if (!fpo)
												{
												// Without a file panel, an extras menu that is
												// present is told to exit. Then the first panel
												// found in the order file panel, extras, rogues
												// gallery, settings, credits is asked to pop.
												fpo = GameObject.Find("ExtrasMenuOverlay");
												if (fpo)
													{
													NCGUIOverlay ncguiEmComponent = fpo.GetComponent<NCGUIOverlay>();
													if (ncguiEmComponent)
														{
														ncguiEmComponent.AndroidExitExtras();
														}
													}
												}
											// Extras submenu escape
											if (!fpo)
												{
												fpo = GameObject.Find("RoguesGalleryOverlay");
												}
											if (!fpo)
												{
												fpo = GameObject.Find("SettingsMenuOverlay");
												}
											if (!fpo)
												{
												fpo = GameObject.Find("CreditsOverlay");
												}
											if (fpo)
												{
												NCGUIOverlay ncguiEscComponent = fpo.GetComponent<NCGUIOverlay>();
												if (ncguiEscComponent)
													{
													ncguiEscComponent.TryPopOverlay();
													}
												}
											}

										alreadyHorribleMessedUp = true;
										}
									}
								}
							
							if (enterKeyPressed)
								{
								if (!string.IsNullOrEmpty(activeTutorial))
									{
									DeactivateAllTutorials();
									}
								else
									{
									GameObject fpo = GameObject.Find (FilePanelOverlay);
									if (fpo)
										{
										GameObject fpoSave = GameObject.Find(BackgroundEventsClass.OverwriteWarning);
										if (fpoSave && fpoSave.activeSelf)
											{
											NCGUIDialogWindow fpoWindow = fpo.GetComponent<NCGUIDialogWindow>();
											
											if (fpoWindow)
												{
												fpoWindow.SetReplaceFalse();
												}
											}
										}
									}
								}
							}
						}
					else
						{
						// Without an overlay, Enter or the gamepad select or inspect button
						// advances a speech bubble, and Escape pauses the game.
						if (enterKeyPressed && NCGUI.IsBubbleActive())
							{
							NCGUI.ClickBubble();
							}

						if (NCConsoleInputModule.GamePadActive())
							{
							if (NCConsoleInputModule.GetSelectButton() || NCConsoleInputModule.GetInspectButton())
								{
								SwitchInputTo(InputMethod.GamePad);
								if (NCGUI.IsBubbleActive())
								{
									NCGUI.ClickBubble();
								}
								}
							}

						if (Input.GetKeyDown(KeyCode.Escape) && !alreadyHorribleMessedUp)
							{
							NCGUI.PauseGameStatic();
							alreadyHorribleMessedUp = true;
							}

						// Control plus a left click is turned into a right click for the steps
						// that follow.
						ControlPressed = Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl);
						if (ControlPressed)
							{
							if (buttonPressed)
								{
								buttonPressed = false;
								rightButtonPressed = true;
								}
							}
						}
					}

				// Raycast touch or mouse input collected above to see which object is hit
				if ((fingerOnScreen || Cursor.visible || doByScript) && loadedLevel > 0 && !overlayIsActive && !VideoPlayer.playing)
				{
					// The raycast runs only with a touch, a visible cursor or a handed-over click,
					// a known level, no overlay and no playing video.
					if (theCamera == null)
					{
						theCamera = Camera.main;
					}

					Ray ray; 
					if (clickedOkay)
					{
						ray = theCamera.ScreenPointToRay(lastTouch.position);
					}
					else
					{
						ray = theCamera.ScreenPointToRay(Input.mousePosition);
					}
					
					RaycastHit hit;

					// Rays reach 30 units. A handed-over gamepad click proceeds even when nothing
					// is hit; it uses givenObject, which is taken once and cleared.
					if (Physics.Raycast(ray, out hit, 30.0f) || doByScript)
					{
						GameObject objectInFocus = null;

						if (doByScript && givenObject != null)
						{
							objectInFocus = givenObject;
							givenObject = null;
						}
						
						if (!doByScript)
						{
							objectInFocus = hit.collider.gameObject;
						}

						if (!objectInFocus && hit.collider != null)
						{
							objectInFocus = hit.collider.gameObject;
						}

						bool backgroundIsInFocus = false;
						if (objectInFocus != null)
						{
							backgroundIsInFocus = objectInFocus.CompareTag(BackgroundTag);
						}

						bool is2DPolyObject = false;

						if (backgroundIsInFocus) // The Background object is the one hit, which means nothing interactive was hit.
						{
							// Check if a concave polygon collider is hit in this case by raycasting in 2D as well
							RaycastHit2D thisHit = Physics2D.GetRayIntersection(ray, 30.0f);
							if (thisHit.collider != null)
							{
								if (!thisHit.collider.CompareTag(PolygonWalkwayTag))
								{
									// only allow this if it's NOT a walkway
									is2DPolyObject = true;
									backgroundIsInFocus = false;
									objectInFocus = thisHit.collider.gameObject;
								}
							}
						}

						bool backgroundNormalTouch = !BlockTouchEvents && !BlockTouchEventsForScript;
						// Scene shortcuts: Space clears the Rubicund tutorial and highlights
						// hints, and M opens the map when both flags are set. Escape stops any
						// display and then either drops the selected inventory item or opens the
						// pause menu.
						if (KeyboardPlatform && backgroundNormalTouch)
						{
						    if (Input.GetKeyDown(KeyCode.Space))
							{
								if (!string.IsNullOrEmpty(activeTutorial) && activeTutorial.Equals(Rubicund))
									{
									DeactivateTutorial(Rubicund);
									}
								theGui.HintHighlight();
							}
								
							// map overlay, only in the second act once the map is owned
							if (Input.GetKeyDown(KeyCode.M) && theCalls.GetFlag(BackgroundEventsClass.inSecondAct) && theCalls.GetFlag(BackgroundEventsClass.gotMap))
								{
								NCGUI.LoadAndShowOverlayFromResources(BackgroundEventsClass.MapOverlay);
								}

							if (Input.GetKeyDown(KeyCode.Escape) && !alreadyHorribleMessedUp)
							{
								if (theGui != null)
								{
								    // if an animation is going, stop it

								    if (!activeEventsNormally)
								    {
								        theGui.StopDisplayOfAnything();	
								    } 
								    theGui.HideTutorialNote();
								    theGui.ChangeToRegularCursor();
								    theGui.ShowCursor();
								}
								if (!theAppInfos.GetActiveInventory().Equals(string.Empty))
								{
									theAppInfos.SetActiveInventory(string.Empty);
									if (theGui != null)
									{
										theGui.ChangeToRegularCursor();
									}

									alreadyHorribleMessedUp = true;
								}
								else
								{
									if (!GameObject.Find(BackgroundEventsClass.CreditsOverlayFromVolcano))
									{
										NCGUI.Pause();
										theAppInfos.SwitchToPausedSound();
										NCGUI.LoadAndShowOverlayFromResources(BackgroundEventsClass.PauseMenuOverlay, null);
										alreadyHorribleMessedUp = true;
									}
								}
							}
						}

						if (backgroundNormalTouch && objectInFocus != null)
						{
							string theNameOfObject;
							// The name is read only when a different object's hash is seen, so
							// hovering the same object does not fetch its name every frame.
							int hash = objectInFocus.GetHashCode();
							if (previousHash != hash)
							{
								 previousHash = hash;
								 theNameOfObject = objectInFocus.name;
								 previousObjectName = theNameOfObject;
							}
							else
							{
								 theNameOfObject = previousObjectName;
							}

							// When HoverFallthrough returns false, überTheBasement is true, and no
							// picker, object click, drag or tooltip is handled for the scene this
							// frame.
							bool überTheBasement = !NCGUI.HoverFallthrough();
							PositionAndNameEventArgs posAName = new PositionAndNameEventArgs();
							posAName.ContinuousCoordinates = false;
							posAName.Name = theNameOfObject;

							if (lastObject == null)
							{
								lastObject = string.Empty;
							}

							// The picker path runs for touches, and for left clicks when the
							// picker override is active and enabled and the gamepad was not used
							// recently. All other input takes the mouse path below.
							if (!überTheBasement && !AnythingIsBlocked() && activeEventsNormally
								&& (clickedOkay
									|| (buttonPressed && PersistentScript.PickerOverridePlatformIsActive && PersistentScript.EnablePickerOverride && !NCConsoleInputModule.RecentlyUsedPad())))
							{
								bool isPicker = objectInFocus.tag.Contains(PickerString);
								// With a picker open, a tap on its left or right part becomes a
								// left or right click on the object the picker was opened for; a
								// tap elsewhere just closes the picker.
								if (displayingPicker || displayingExitPicker || displayingNPCPicker)
								{
									if (isPicker)
									{
										if (clickedOkay && fingerLifted || buttonPressed)
										{
											if (LeftOrRightArea(hit.point.x, hit.point.y))
											{
												if (LeftPickerArea (hit.point.x, hit.point.y))
												{
													buttonPressed = true;
													rightButtonPressed = false;
												}
												else
												{
													rightButtonPressed = true;
												}
												if (!string.IsNullOrEmpty(nameOfTouchedObject) && !nameOfTouchedObject.Contains(PickerString))
												{
													posAName.Name = nameOfTouchedObject;
												}
												HideThePicker();
											}
											fingerLifted = false;
										}
									}
									else
									{
										// Input pointed somewhere else, so hiding picker now
										HideThePicker();
										fingerLifted = false;
										nameOfTouchedObject = string.Empty;
										if (!clickedOkay)
										{
											buttonPressed = false;
											rightButtonPressed = false;
										}
									}
								}
								else
								{
									string theUsedName = null;
									bool itemSelectedToShowPicker = false;
									if (theAppInfos && !theAppInfos.GetActiveInventory().Equals(string.Empty))
									{
										itemSelectedToShowPicker = true;
									}
									bool isDraggable = objectInFocus.CompareTag(DraggableTag);
									bool isTappable = objectInFocus.CompareTag(TappableTag);
									bool isRegion = objectInFocus.CompareTag(RegionTag);
									bool isMinigame = objectInFocus.CompareTag(MinigameBackground);
									bool dontShowPicker = objectInFocus.CompareTag(DontShowPicker);

									// With no picker open, plain objects open the object, exit or
									// character picker. Draggable, region, minigame and no-picker
									// objects get a direct left click. The background, tappable
									// objects, or any click while an inventory item is selected
									// give a left click with no remembered name.
									if (clickedOkay || buttonPressed || isDraggable)
									{
										theUsedName = theNameOfObject;
										if (theUsedName != null && (!backgroundIsInFocus || is2DPolyObject) && !isTappable && !itemSelectedToShowPicker)
										{
											if (!isPicker && !(theUsedName.Contains(PickerString)))
											{
												if (!isDraggable && !dontShowPicker && !isRegion && !isMinigame && (!clickedOkay || draggingOI == null))
												{
													// An exit needs an ObjectInteractive for its picker
													// to open; without one, nothing opens.
													bool exitShown = IsExit(objectInFocus);
													bool npcShown = IsNPC(objectInFocus);
													if (!exitShown && !npcShown)
													{
														ShowThePicker(hit.point.x, hit.point.y);
													}
													else if (exitShown)
													{
														// Get the exit triangle from component
														ObjectInteractive theOI = objectInFocus.GetComponent<ObjectInteractive>();
														if (theOI)
														{
															Vector3 triangleVector = theOI.ExitVector;
															ShowTheExitPicker(hit.point.x, hit.point.y, triangleVector);
														}
													}
													else
													{
														ShowTheNPCPicker(hit.point.x, hit.point.y);
													}
													nameOfTouchedObject = theUsedName;
													fingerLifted = false;
												}
												else
												{
													buttonPressed = true;
													rightButtonPressed = false;
													fingerLifted = false;
													nameOfTouchedObject = theUsedName;
												}
											}
										}
										else
										{
											buttonPressed = true;
											rightButtonPressed = false;
											fingerLifted = false;
											nameOfTouchedObject = string.Empty;
											if (theGui != null)
												{
												theGui.DisableMouseOver();
												}
										}
									}
								
									// For objects that open a picker, the press is cancelled, so
									// this frame only shows the picker.
									if (!backgroundIsInFocus && !isDraggable && !isTappable && !isRegion && !dontShowPicker && !isMinigame && !itemSelectedToShowPicker)
									{
										buttonPressed = false;
									}
								}
							}
							else if (!überTheBasement && activeEventsNormally)
							{
								// Mouse path: exits and the SebString character need a double
								// click, and hovering an exit points the GUI at it.
								float theTimerNow = Time.time;
								bool hitExit = IsExit(objectInFocus);

								if (buttonPressed)
								{
									// The first click records the exit and the time. A second
									// click on the same exit within 1.5 seconds, with no inventory
									// item selected, loads ExitLevel if it is 1 to 49; a later
									// second click only clears the choice. Example: clicks at 10.0
									// and 11.2 load the level, while clicks at 10.0 and 12.0 reset
									// it.
									if (hitExit)
									{
										theGui.ExitClicked = theNameOfObject;
										if (lastChosenExit.Equals(string.Empty) || !lastChosenExit.Equals(theNameOfObject))
										{
											lastChosenExit = theNameOfObject;
											exitTimer = theTimerNow;
										}
										else if ((theTimerNow - exitTimer < 1.5f) && lastChosenExit.Equals(theNameOfObject) && theAppInfos.GetActiveInventory().Equals(string.Empty))
										{
											ObjectInteractive theOI = objectInFocus.GetComponent<ObjectInteractive>();
											if (theOI != null)
											{
												int exitLevel = theOI.ExitLevel;
												if (exitLevel > 0 && exitLevel < 50)
												{
													// second click on the exit, load the level now
													LoadLevelForApp(exitLevel);
												}
											}
										}
										else
										{
											lastChosenExit = string.Empty;
										}
									}
									else if (theNameOfObject.IndexOf('S') > -1 && theNameOfObject.IndexOf(SebString, StringComparison.OrdinalIgnoreCase) > -1)
									{
										// A name matches when it contains an uppercase 'S' and
										// SebString in any case. A second match within 0.5
										// seconds, while lastObject still holds a match, activates
										// the character; in level 6 this also needs sebFollowing.
										// Otherwise the time is recorded for the next try.
										if (lastObject.IndexOf('S') > -1 && lastObject.IndexOf(SebString, StringComparison.OrdinalIgnoreCase) > -1)
										{
											// clicked him again within the time window
											if ((theTimerNow - sebTimer) <= 0.5f) 
											{
												if (loadedLevel != 6 || theCalls.GetFlag(sebFollowing))
													{
													ClearGeneralAnimationQueue();
													theCalls.ActivateSebastian();
													lastChosenExit = string.Empty;
													if (displayingExit)
													{
														displayingExit = false;
														theGui.PointToObject(null);
														theGui.ExitClicked = string.Empty;
													}

													// Returning here skips the rest of Update for this
													// frame, including the script-block timers and the
													// animation queue step.
													return;
													}
												else
													{
													sebTimer = theTimerNow;
													}
											}
											else
											{
												sebTimer = theTimerNow;
											}
										}
										else
										{
											sebTimer = theTimerNow;
										}
									}
									else
									{
										lastChosenExit = string.Empty;
										if (displayingExit)
										{
											displayingExit = false;
											theGui.PointToObject(null);
											theGui.ExitClicked = string.Empty;
										}
									}
								}
								else
								{
									// on mouse over only
								    if (hitExit)
								    {
								        // Hovering an exit makes the GUI point at it; leaving it
								        // clears the pointer and the clicked exit once.
								        theGui.PointToObject(objectInFocus);
								        displayingExit = true;
								    }
								    else if (displayingExit)
								    {
								        displayingExit = false;
								        theGui.PointToObject(null);
								        theGui.ExitClicked = string.Empty;
								    }
								}
							
								if (rightButtonPressed && !string.IsNullOrEmpty(activeTutorial) && activeTutorial.Equals(Rubicund))
									{
									DeactivateTutorial(Rubicund);
									}
							}
												
							string nameOfObject = posAName.Name;

							// The event is built and sent on a press, over the background, while
							// dragging, or when the cursor moves onto a new object that is not a
							// picker; otherwise any tooltip is hidden.
							if (buttonPressed || rightButtonPressed || backgroundIsInFocus
							|| draggingObject != null || (!lastObject.Equals(nameOfObject) && !nameOfObject.Contains(PickerString)))
							{
								if (clickedOkay)
								{
									posAName.TheTouch = lastTouch;
								}
								else
								{
									if (doByScript)
								    {
									    if (givenLeftClickPosition != Vector3zero)
									    {
										    posAName.MouseCoordinates = givenLeftClickPosition;
									    }
									    else if (givenRightClickPosition != Vector3zero)
									    {
										    posAName.MouseCoordinates = givenRightClickPosition;
									    }
								    }
								    if (!doByScript)
								    {
									    posAName.MouseCoordinates = Input.mousePosition;
								    }
								}
								if (rightButtonPressed)
								{
									posAName.RightClick = true;
								}
								else if (buttonPressed)
								{
									posAName.ButtonPressed = true;
								}

								// A press starts the one-second lastObject window. A touch press
								// also closes any picker and blocks input for 0.3 seconds unless a
								// drag is running.
								if (buttonPressed || rightButtonPressed)
								{
									lastObject = nameOfObject;
									lastObjectCounterActive = true;
									lastObjectCounter = 1.0f;

									nameOfTouchedObject = string.Empty;

									if (clickedOkay)
									{
										if (draggingOI == null)
										{
											BlockInput();
										}
										if (theGui != null)
										{
											theGui.DisableMouseOver();
										}
										HideThePicker();
									}
								}

								if (!überTheBasement)
								{
									// Mouse and touch drags follow the pointer here; gamepad drags
									// are moved by ClickInDirectionSimulatedMouse instead.
									if (draggingObject != null && draggingOI != null && givenDraggingObject == null)
									{
										draggingOI.DragTheObject(hit, posAName);
									}
								
									if (buttonPressed || rightButtonPressed)
									{
										bool pointSame = false;
										Vector2 pointVector = Vector2zero;
										// The pending gamepad position is consumed here, so each
										// handed-over click is handled once.
										if (clickedOkay)
										{
											pointVector = lastTouch.position;
										}
										else 
										{
											if (doByScript)
											{
												if (givenLeftClickPosition != Vector3zero)
												{
													pointVector = givenLeftClickPosition;
													givenLeftClickPosition = Vector3zero;
												}
												else if (givenRightClickPosition != Vector3zero)
												{
													pointVector = givenRightClickPosition;
													givenRightClickPosition = Vector3zero;
												}
											}
											if (!doByScript)
											{
												pointVector = Input.mousePosition;
											}
										}
										// pointSame flags a press at the same screen point as the
										// previous press.
										if (previousMouseOrTouch == pointVector)
										{
											pointSame = true;
										}
										else
										{
											previousMouseOrTouch = pointVector;
										}

										if (!blockEvents)
										{
											bool doneWithBG = false;

											if (backgroundIsInFocus && !is2DPolyObject)
											{
												if (bgc == null)
												{
													bgc = GetBackground();
												}
												if (bgc != null)
												{
													// repeated left clicks on the same point are ignored
													if (!pointSame || (rightButtonPressed && pointSame))
													{
														if (isTouchPlatform)
														{
															// Inside the touch click window, the background
															// touch is dropped but still counts as handled, so
															// no object receives it either.
															if (touchClickTimer <= 0.01f)
															{
																bgc.TouchedByUser(hit, posAName);
															}
														}
														else
														{
															bgc.TouchedByUser(hit, posAName);
														}
														doneWithBG = true;
													}	
												}
											}
										
											// Get the object under the mouse click/touch and call ...
											if (!doneWithBG && draggingObject == null && !justDisabledDragging)
											{
												// The object is looked up by name, first through
												// FunctionCalls.GameObjectFind and then through
												// GameObject.Find.
												GameObject objectGO = null;
												if (theCalls)
													{
													objectGO = theCalls.GameObjectFind(nameOfObject);
													}

												if (!objectGO)
													{
													objectGO = GameObject.Find(nameOfObject);
													}

												if (objectGO != null)
												{
													ObjectInteractive theObject = objectGO.GetComponent<ObjectInteractive>();
													if (theObject != null)
													{
														// the protagonist is skipped
														if (!nameOfObject.Equals(Protagonist))
														{
															if (doByScript)
															{
																posAName.ByGamePad = true;
															}
															theObject.TouchedByUser(hit, posAName);
															if (doByScript)
															{
																theObject.ClickedByGamePad();
															}
															// A left press on a Draggable object starts dragging
															// it, and the background's camera is set to follow
															// the protagonist.
															if (theObject.Draggable && buttonPressed) 
															{
																SetDraggingObject(objectGO);
															}
															if (bgc == null)
															{
																bgc = GetBackground();
															}

															if (bgc != null)
															{
																bgc.followNellyWithCamera = true;
															}
														}
													}
												}
											}
										}

									}
									else
									{
										// A touch lifted while dragging ends the drag.
										if (clickedOkay && fingerLifted && draggingObject != null && !justDisabledDragging)
										{
											draggingObject = null;
											draggingOI = null;
											justDisabledDragging = true;
										}

										// Tooltip Text for general objects at "Mouse Over" position
										if (!isTouchPlatform)
										{
											if(theGui == null)
												{
												theGui = gameObject.GetComponent<Gui>();
												}
											if (theGui != null)
											{
												// Tooltips show for objects that are neither the
												// background nor regions, or for 2D polygon hits,
												// and only while the script block is off.
												if ((!backgroundIsInFocus && !BlockTouchEventsForScript && !IsRegion(objectInFocus, theNameOfObject)) || is2DPolyObject)
												{
													if (!TooltipStringObjectName.Equals(nameOfObject))
													{
														ObjectInteractive objectInteractive = objectInFocus.GetComponent<ObjectInteractive>();
														if (objectInteractive != null)
														{
															// Tooltip text: a LocalizedNameNo above 0 uses
															// GetLocalizedName, -2 shows none, and any other
															// value, 0 included, shows the object name. Example:
															// 0 gives the name, and 5 gives the localized text.
															int localizedNameNo = objectInteractive.LocalizedNameNo;
															if (localizedNameNo != 0 && localizedNameNo > 0)
															{
																tooltipString = objectInteractive.GetLocalizedName(JustChangedLanguage);
															}
															else if (localizedNameNo != -2)
															{
																tooltipString = nameOfObject;
															}
															else
															{
																// -2 means no tooltip
																tooltipString = string.Empty;
															}
														}
													}
													if (tooltipString != null)
													{
														// The tooltip appears only 0.8 seconds after the
														// last suppression; while anything is blocked, that
														// timer restarts and tooltips are hidden.
														if (!AnythingIsBlocked() && activeEventsNormally)
														{
															if ((Time.time - MouseOverBlockTimer) > 0.8f)
															{
																TooltipStringObjectName = nameOfObject;
																gamePadOverrideTTS = string.Empty;
																if (MousePointerCurrentlyActive)
																{
																	theGui.MakeCursorGlow();
																	theGui.DisplayMouseOver(tooltipString);
																}
															}
														}											
														else
														{
															MouseOverBlockTimer = Time.time;
															DeactivateTooltips();
														}
													}
												}
												else
												{
													DeactivateTooltips();
												}
											}
										}
									}
								}
								else if (!tooltipString.Equals(string.Empty))
									{
									DeactivateTooltips();
									}
							}
						}
						else
						{
							// No usable target this frame: tooltips are hidden and delayed again,
							// and a touch closes any open picker.
							DeactivateTooltips();
							MouseOverBlockTimer = Time.time;
							if (clickedOkay)
							{
								if (displayingPicker || displayingExitPicker || displayingNPCPicker)
								{
									HideThePicker();
								}
							}
						}
					}
				}
				else	// Picker stuff disappears when finger is lifted from the screen
				{
					if (displayingPicker || displayingExitPicker || displayingNPCPicker)
					{
						// Marks the finger as lifted so that the next tap can act on the open
						// picker.
						if (!fingerLifted)
						{
							fingerLifted = true;
						}
					}
				}
			} // Input Blocked if

			// Gamepad tooltips on non-touch platforms
			if (!isTouchPlatform && GamePadPlatform)
                {
                    // For gamepad focus, gamePadOverrideTTS is shown when there is no mouse
                    // tooltip or the pointer is hidden, after the same 0.8 second delay. When
                    // blocked, it is hidden and the delay restarts.
                    if (NCConsoleInputModule.GamePadActive())
                        {
                        if (string.IsNullOrEmpty(tooltipString) || !MousePointerCurrentlyActive)
							{
							if (gamePadOverrideTTS != null)
								{
								bool overrideTooltipFor = !gamePadOverrideTTS.Equals(string.Empty);
								if (!AnythingIsBlocked() && overrideTooltipFor && activeEventsNormally && !NCGUI.justPickedInventory)
									{
									if ((Time.time - MouseOverBlockTimer) > 0.8f)
										{
										theGui.DisplayMouseOver(gamePadOverrideTTS);
										}
									}
								else
									{
									theGui.DisableMouseOver();
									if (overrideTooltipFor)
										{
										MouseOverBlockTimer = Time.time;
										}
									}
								}
							}
                        }
                    }

			// While the script block is on, tooltips stay hidden, the on-time grows, and
			// emptyTimer counts down only on frames with an empty queue and no movie. The block
			// lifts when emptyTimer drops below zero or after 200 seconds. It does not lift while
			// blockTouchForSeconds or a level switch is set, or in levels 15, 29, 33, 34, 36 and
			// 38.
			if (BlockTouchEventsForScript)
			{
				DeactivateTooltips();
				timerForBlockTouchEventsForScript += theDeltaTime;

				// no animations are still in the queue and no movie is playing
				bool queueIsEmptyOfAnims = generalAnimationQueue.Count == 0 && !theAppInfos.Get(BackgroundEventsClass.displayingMovie);
	
				if (queueIsEmptyOfAnims) // Clean up the block touch events mechanic
				{
					emptyTimer -= theDeltaTime;
				}

				if (levelCache == -1)
				{
					loadedLevel = PersistentScript.GetLoadedLevel();
				}
				else
				{
					loadedLevel = levelCache;
				}
				if (!blockTouchForSeconds && loadedLevel != 34 && loadedLevel != 33 && loadedLevel != 15 && loadedLevel != 36 && loadedLevel != 29 && loadedLevel != 38 && !justSwitchingLevels)
				{
					if (timerForBlockTouchEventsForScript > 200f || (queueIsEmptyOfAnims && emptyTimer < 0))
					{
						SetBlockTouchEventsForScript(false);
					}
				}
			}
			else if (timerForBlockTouchEventsForScript > 0.0f)
			{
				timerForBlockTouchEventsForScript = 0.0f;
			}

			// lastObject is forgotten one second after the last press.
			if (lastObjectCounterActive)
			{
				if (lastObjectCounter > 0.0f)
				{
					lastObjectCounter -= theDeltaTime;
				}
				else
				{
					lastObjectCounterActive = false;
					lastObject = string.Empty;
				}
			}

			// Movement of the picker if that is open
			if (currentObjectPos != Vector3zero)
			{
				// Pickers are re-placed from their world anchor every frame, so they follow camera
				// movement and stay inside the clamped viewport area.
				if (displayingPicker)
				{
					thePicker.transform.position = PositionForPicker(currentObjectPos.x, currentObjectPos.y);
				}
				else if (displayingExitPicker)
				{
					theExitPicker.transform.position = PositionForPicker(currentObjectPos.x, currentObjectPos.y);
				}
				else if (displayingNPCPicker)
				{
					theNPCPicker.transform.position = PositionForPicker(currentObjectPos.x, currentObjectPos.y);
				}
			}

			// Execute the animations in the animation Queue
			if (!blockQueueUnsuspend)
			{
				// Each step waits its TimeBeforeStart after the previous step's TimeAfterStart.
				// When the timer runs out, the pending step is unsuspended and its TimeAfterStart
				// becomes the new timer. The next step is then dequeued with its TimeBeforeStart
				// added, and the loop releases in the same frame any steps whose total wait is
				// zero or less.
				if (timerForGeneralAnimationQueue > 0.001f)
				{
					timerForGeneralAnimationQueue -= theDeltaTime;
					// keep the empty timer ahead of the running step
					if (emptyTimer < 6.0f)
						{
						// While a step is pending, emptyTimer stays about 6 seconds ahead of it.
						// Example: with the last step due in 2 seconds, emptyTimer sits near 8, so
						// a script block lifts about 8 seconds later.
						emptyTimer = timerForGeneralAnimationQueue + 6.0f;
						}
				}
				else
				{
					int queueCount = generalAnimationQueue.Count;

					if (objectInGeneralAnimationQueue != null)
					{
						if (objectInGeneralAnimationQueue != null)
						{
							objectInGeneralAnimationQueue.Unsuspend();
						}
						if (objectInGeneralAnimationQueue != null)
						{
							timerForGeneralAnimationQueue = objectInGeneralAnimationQueue.TimeAfterStart;
						}
						objectInGeneralAnimationQueue = null;
					}

					if (queueCount > 0 && !blockQueueUnsuspend)
					{
						// Example: A (before 0, after 2) and then B (before 0.5): A starts at
						// once, the timer becomes 2 + 0.5 = 2.5 with B pending, and B starts about
						// 2.5 seconds later.
						objectInGeneralAnimationQueue = generalAnimationQueue.Dequeue();
						queueCount--;
						timerForGeneralAnimationQueue += objectInGeneralAnimationQueue.TimeBeforeStart;
						while (timerForGeneralAnimationQueue <= 0 && objectInGeneralAnimationQueue != null && !blockQueueUnsuspend)
						{
							if (objectInGeneralAnimationQueue != null && !blockQueueUnsuspend)
							{
								if (objectInGeneralAnimationQueue != null)
								{
									objectInGeneralAnimationQueue.Unsuspend();
								}
								if (objectInGeneralAnimationQueue != null)
								{
									timerForGeneralAnimationQueue = objectInGeneralAnimationQueue.TimeAfterStart;
								}
							}
							if (queueCount > 0 && !blockQueueUnsuspend)
							{
								objectInGeneralAnimationQueue = generalAnimationQueue.Dequeue();
								queueCount--;
								timerForGeneralAnimationQueue += objectInGeneralAnimationQueue.TimeBeforeStart;
							}
							else
							{
								objectInGeneralAnimationQueue = null;
							}
						}
					}
				}
			}
		}
	}
}
