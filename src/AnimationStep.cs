/*
 * Holds one step of an animation sequence as a set of pending actions. The constructors and
 * setters only store values and raise flags, and nothing takes effect until Unsuspend runs. A
 * pending level load is handled on its own. Otherwise Unsuspend goes through its groups in a fixed
 * order: input and camera, text and dialogue, bubbles and background, flags and inventory,
 * animation, the MoveObject batch, sound, function calls, layering and wipes. Inside each else-if
 * group only the first pending action runs in a call. Shared services are looked up lazily on a
 * persistent tagged object and cached.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// a single animation step to be used by an AnimationSequence

public class AnimationStep {
	/// <summary>
	/// Chooses which overload GetStepType() forwards to: true passes false, and false passes true.
	/// </summary>
	public bool GetShortDescription = true;
	
	/// <summary>
	/// Target of the position, size, rotation, colour, visibility, emitter, destruct and message
	/// actions; Unsuspend skips all of them when it is null.
	/// </summary>
	private MoveObject theMoveObject = null;
	public Color32 _targetColor;
	public Vector3 _target;
	public Vector3 _targetSize;
	public Quaternion _targetRotation;
	/// <summary>
	/// _timesNewSize is the factor for relative growth. _time is one duration shared by move, grow,
	/// rotate, colour and the size-controller move, and any value above zero selects the timed
	/// MoveObject overloads.
	/// </summary>
	public float _timesNewSize, _time;
	/// <summary>
	/// Read through the TimeBeforeStart and TimeAfterStart properties; Unsuspend lengthens
	/// timeAfterStart when a wait is pending.
	/// </summary>
	public float timeBeforeStart = 0.0f;
	public float timeAfterStart = 0.0f;
	/// <summary>
	/// Pending MoveObject actions. relative is one flag shared by move, grow and rotate and is
	/// never reset, so once any relative setter runs, all three are applied as relative.
	/// ourImmediately is likewise shared with colour and invisibility, and the last setter that
	/// writes it decides for all.
	/// </summary>
	bool
		relative = false,
		move = false,
		grow = false,
		rotate = false,
		ourImmediately = false,
		makeInvisible = false,
		makeOnlyVisible = false,
		makeOnlyInvisible = false,
		makeVisible = false,
		destruct = false,
		stopEmitter = false,
		startEmitter = false,
		color = false;
	/// <summary>
	/// Fragment markers: an end-only fragment gets the extra camera-move argument, and
	/// isStartFragment is passed on to absolute timed moves.
	/// </summary>
	public bool
		isStartFragment = false,
		isEndFragment = false;
	
	private bool sendMessage = false;
	private string
		destructName,
		flagToSet;
	private bool
		valueToSet,
		setFlag = false;

	private GameObject
		objectToAnimate;
	private string animationToPerform;
	private bool
		doAnimationPickerAnimation = false,
		useProtagonist = false;
	private string messageToSend = string.Empty;
	
	/// <summary>
	/// Components cached after a lazy lookup on the persistent tagged object; see InitializePersist
	/// and the helpers after it.
	/// </summary>
	private FunctionCalls theCalls = null;
	
	private AnimationPicker.AnimDirection theDirection = AnimationPicker.AnimDirection.None;
	private AnimationPicker.AnimState theState = AnimationPicker.AnimState.Nothing;
	
	/// <summary>
	/// Dialogue runs only when thePlan is non-null; a startChapter of 0 selects the display
	/// overload without a chapter.
	/// </summary>
	private DialoguePlan thePlan;
	private bool
		doDialogue = false;
	private int
		startChapter = 0;
	private Gui theGui = null;
	
	/// <summary>
	/// A pending level load pre-empts every other action in Unsuspend; timeToAddToLoad only counts
	/// when addTimeForLoad is set and the value is at least 0.1.
	/// </summary>
	private int levelToLoad;
	private bool loadALevel = false;
	private bool addTimeForLoad = false;
	private float timeToAddToLoad;
	
	private bool
		waitAWhile = false;
	private float
		secondsToWait = 0f;
	private string
		textForTutorialNote;
	private bool
		showTutorialNote = false;
	
	/// <summary>
	/// A non-zero stringToDisplay wins over theActualString when both are set.
	/// </summary>
	private int stringToDisplay;
	private bool displaySingleString = false;
	private KeyValuePair<int, string> theActualString;
	
	private bool functionByName = false, functionByNameInObject = false;
	private string functionName;
	private ObjectInteractive theObjectInteractive;
	
	/// <summary>
	/// Camera actions need theCamController; without it every camera flag stays set and has no
	/// effect.
	/// </summary>
	private CameraController theCamController;
	public Vector3 posToMoveCameraTo;
	public float desiredCameraSpeed;
	public float timeForCameraMovement;
	public bool moveCameraAlong = false;
	public bool moveCameraManually = false;
	public bool disableCameraHorizontal = false;
	public bool disableCameraVertical = false;
	public bool enableCameraMovement = false;
	
	private bool
		playSound = false;
	private string soundName;
	private EffectsPlayer theEffects = null;
	private bool
		isSprySound;
	private bool
		withSource = false;
	private string
		sourceName;
	
	private bool soundFX = false;
	
	/// <summary>
	/// timeForWipe holds the reciprocal of the requested duration, not the duration itself.
	/// </summary>
	private bool
		wipe = false,
		fadeIn = false;
	private float timeForWipe;
	private string wipeType;
	
	private bool
		whiteWipe = false;
	
	private bool
		blockInput = false,
		unblockNow = false;
	private float blockSeconds;
	
	/// <summary>
	/// Layering is applied only once objectNameForLayer is set, whatever SetLayerName or
	/// SetLayerPos recorded before.
	/// </summary>
	private string layerName, objectNameForLayer;
	private int layerPos;
	private bool changeLayering = false;
	
	/// <summary>
	/// Object tagged PersistentTag, found once and then reused by all of the Initialize helpers.
	/// </summary>
	private GameObject persist;
	
	private bool
		changeLookingDirectionTowards;
	private Vector3
		changeTowards;
	
	private string overlayName;
	private bool showOverlay;
	
	/// <summary>
	/// Speech-bubble changes for the object named bubbleName. Only one of the three runs per
	/// Unsuspend, in the order reverse, offset, side.
	/// </summary>
	private bool
		reverse = false,
		bubbleChange = false,
		changeBubbleSide = false;
	private string bubbleDirection;
	private Vector2
		changeBubbleTo;
	private string bubbleName;
	
	private bool
		setBGPosition = false;
	private Vector3 bgPosition;
	private bool
		setBGSize = false;
	private float bgSize;
	
	private string objectToCollect;
	private bool collectItem = false;
	private bool
		dontNotifyOfCollect = false;
	
	private string objectToRemove;
	private bool removeItem = false;
	
	private string objectToRenameOldName;
	private string objectToRenameNewName;
	private bool renameItem = false;
	
	private bool reportAchievement;
	private string achievementName;
	
	/// <summary>
	/// Size-controller move: sizeCMO gets its z position set to newDistance, but only when no grow
	/// action is pending.
	/// </summary>
	private float newDistance;
	private bool
		useSizeController = false;
	private MoveObject sizeCMO = null;
	
	private float appSpeed;
	private bool setAppSpeed = false;
	
	public AnimationStep() {
	}

	/// <summary>
	/// Wraps a MoveObject. A null argument leaves the step without one, so its MoveObject actions
	/// are skipped later.
	/// </summary>
	public AnimationStep (MoveObject to) {
		if (to != null) {
			theMoveObject = to;
		}
	}
	
	public AnimationStep (CameraController cc) {
		if (cc != null) {
			theCamController = cc;
		}
	}
	
	/// <summary>
	/// Stores the reciprocal of theTime, e.g. 2 seconds gives 0.5. Any duration of 0.01 or less
	/// stores 1.
	/// </summary>
	public AnimationStep(float theTime, bool fader) { // original wipe (after we had several types of wipes)
		wipeType = "clock";
		if (theTime > 0.01f) {
			timeForWipe = (float)1/theTime;
		} else {
			timeForWipe = 1;
		}
		wipe = true;
		fadeIn = fader;
	}
	
	/// <summary>
	/// Same reciprocal rule as the clock wipe, with the wipe type supplied by name.
	/// </summary>
	public AnimationStep(string wipeName, float theTime, bool fader) { // wipes with a specific type
		wipeType = wipeName;
		if (theTime > 0.01f) {
			timeForWipe = (float)1/theTime;
		} else {
			timeForWipe = 1;
		}
		wipe = true;
		fadeIn = fader;
	}
	
	/// <summary>
	/// Records a function to invoke by name on the FunctionCalls component. An empty name leaves
	/// this action off.
	/// </summary>
	public AnimationStep (string givenFunctionName) {
		if (!string.IsNullOrEmpty(givenFunctionName)) {
			functionName = givenFunctionName;
			functionByName = true;			
		}
	}
	
	/// <summary>
	/// Invokes by name on the given ObjectInteractive instead; both a name and a non-null object
	/// are required.
	/// </summary>
	public AnimationStep (string givenFunctionName, ObjectInteractive theOI) {
		if (!string.IsNullOrEmpty(givenFunctionName) && theOI != null) {
			functionName = givenFunctionName;
			theObjectInteractive = theOI;
			functionByNameInObject = true;			
		}
	}
	
	public AnimationStep (DialoguePlan td) {
		if (td != null) {
			thePlan = td;
			doDialogue = true;
			startChapter = 0;
		}
	}
	
	public AnimationStep (DialoguePlan td, int sChapter) {
		if (td != null) {
			thePlan = td;
			doDialogue = true;
			startChapter = sChapter;
		}
	}
	
	/// <summary>
	/// Also affects level loading, which passes whiteWipe to LoadLevelForApp.
	/// </summary>
	public void SetWhiteWipe() {
		whiteWipe = true;
	}
	
	public void ReportAchievement(string aName) {
		achievementName = aName;
		reportAchievement = true;
	}
	
	/// <summary>
	/// A zero vector counts as no value and is ignored, so this step cannot place the background at
	/// the origin.
	/// </summary>
	public void SetBGPositionValues(Vector3 value) {
		if (value == Vector3.zero) {
			return;
		}
		bgPosition = value;
		setBGPosition = true;
	}
	
	public void SetBGSizeValue(float value) {
		bgSize = value;
		setBGSize = true;
	}
	
	public void SetCollectItem(string collect) {
		collectItem = true;
		objectToCollect = collect;
	}
	
	public void SetRemoveItem(string rem) {
		removeItem = true;
		objectToRemove = rem;
	}
	
	public void SetDontNotifyOfCollect() {
		dontNotifyOfCollect = true;
	}
	
	public void SetRenameItem(string oldN, string newN) {
		renameItem = true;
		objectToRenameOldName = oldN;
		objectToRenameNewName = newN;
	}
	
	/// <summary>
	/// Speeds of 0.2 or less are ignored, e.g. 0.2 is rejected and 0.25 accepted.
	/// </summary>
	public void SetAppSpeed(float targetSpeed) {
		if (targetSpeed <= 0.2f) {
			return;
		}
		appSpeed = targetSpeed;
		setAppSpeed = true;
	}
	
	/// <summary>
	/// The three bubble setters share bubbleName, so the character from the last call is used for
	/// every bubble change.
	/// </summary>
	public void SetReverseName(string character) {
		bubbleName = character;
		reverse = true;
	}
	
	public void SetBubbleName(string character, Vector2 newBubbleOffset) {
		bubbleName = character;
		bubbleChange = true;
		changeBubbleTo = newBubbleOffset;
	}
	
	public void SetActiveSide(string character, string toChangeTo) {
		bubbleName = character;
		changeBubbleSide = true;
		bubbleDirection = toChangeTo;
	}
	
	public void SetLayerName(string ln) {
		layerName = ln;
		changeLayering = true;
	}
	
	public void SetLayerPos(int lp) {
		layerPos = lp;
		changeLayering = true;
	}
	
	public void SetObjectNameForLayer(string on) {
		objectNameForLayer = on;
	}
	
	/// <summary>
	/// A duration within 0.01 of zero, as from the parameterless overload, blocks touch events with
	/// no time limit rather than for a fixed time.
	/// </summary>
	public void SetBlockInput(float s) {
		blockInput = true;
		blockSeconds = s;
	}
	
	public void SetBlockInput() {
		SetBlockInput(0f);
	}
	
	/// <summary>
	/// Has no effect in Unsuspend while a block is also pending, since blocking is checked first.
	/// </summary>
	public void SetUnblockInput() {
		unblockNow = true;
	}
	
	public void SetCameraController(CameraController cc) {
		if (cc != null) {
			theCamController = cc;
		}
	}
	
	/// <summary>
	/// Each of the three camera-movement setters raises moveCameraAlong; values that were not set
	/// keep their zero defaults.
	/// </summary>
	public void SetTimeForCameraMovement(float t) {
		timeForCameraMovement = t;
		moveCameraAlong = true;
	}
	
	public void SetPositionForCameraMovement(Vector3 p) {
		posToMoveCameraTo = p;
		moveCameraAlong = true;
	}
	
	public void SetSpeedForCameraMovement(float s) {
		desiredCameraSpeed = s;
		moveCameraAlong = true;
	}
	
	/// <summary>
	/// Makes a pending camera move use the manual overload.
	/// </summary>
	public void SetPositionCameraManually() {
		moveCameraManually = true;
	}
	
	public void DisableVerticalMovementOfCamera() {
		disableCameraVertical = true;
	}
	
	public void DisableHorizontalMovementOfCamera() {
		disableCameraHorizontal = true;
	}
	
	/// <summary>
	/// In Unsuspend enabling takes precedence over both disable flags, which then stay pending.
	/// </summary>
	public void EnableMovementOfCamera() {
		enableCameraMovement = true;
	}
	
	public void SetInvokeFunctionByName(string givenFunctionName) {
		if (!string.IsNullOrEmpty(givenFunctionName)) {
			functionName = givenFunctionName;
			functionByName = true;			
		}
	}
	
	public void SetInvokeFunctionByName(string givenFunctionName, ObjectInteractive oi) {
		if (!string.IsNullOrEmpty(givenFunctionName) && oi != null) {
			functionName = givenFunctionName;
			theObjectInteractive = oi;
			functionByNameInObject = true;			
		}
	}
	
	/// <summary>
	/// Returns the empty string rather than null when no name was recorded.
	/// </summary>
	public string GetFunctionToInvoke() {
		if (!string.IsNullOrEmpty(functionName)) {
			return functionName;
		}
		return string.Empty;
	}
	
	public string GetStepType() {
		if (GetShortDescription) {
			return GetStepType(false);
		} else {
			return GetStepType(true);
		}
	}

	public string GetStepType(bool longish) {
		return string.Empty;
	}

	/// <summary>
	/// Only positive numbers are accepted, because Unsuspend reads 0 as "use theActualString".
	/// </summary>
	public void SetStringToDisplay(int no) {
		if (no > 0) {
			stringToDisplay = no;
			displaySingleString = true;
		}
	}
	
	/// <summary>
	/// Accepts the pair only when its Value is non-null; the key is passed along with it.
	/// </summary>
	public void SetStringToDisplay(KeyValuePair<int, string> ts) {
		if (ts.Value != null) {
			theActualString = ts;
			displaySingleString = true;
		}
	}
	
	public void SetTutorialNote(string theNote) {
		if (!string.IsNullOrEmpty(theNote)) {
			showTutorialNote = true;
			textForTutorialNote = theNote;
		}
	}
	
	/// <summary>
	/// The flag is written to PersistentScript in Unsuspend and stays pending until that component
	/// is found.
	/// </summary>
	public void SetFlag(string theFlag, bool theValue) {
		if (!string.IsNullOrEmpty(theFlag)) {
			setFlag = true;
			flagToSet = theFlag;
			valueToSet = theValue;
		}
	}
	
	/// <summary>
	/// Accepts only levels 0 to 49; any other value leaves loading off.
	/// </summary>
	public void SetLevelToLoad(int l) {
		if (l >= 0 && l < 50) {
			levelToLoad = l;
			loadALevel = true;
		}
	}
	
	/// <summary>
	/// Added to the one-second base wait passed to LoadLevelForApp, e.g. 2.5 gives 3.5; values
	/// below 0.1 are ignored there.
	/// </summary>
	public void AddTimeToLevelLoad(float additionalTime) {
		timeToAddToLoad = additionalTime;
		addTimeForLoad = true;
	}
	
	/// <summary>
	/// Waits whose absolute value is 0.001 or less are dropped. Negative values are kept and
	/// shorten timeAfterStart when applied.
	/// </summary>
	public void WaitAWhile(float aWhile) {
		if (Mathf.Abs(aWhile) > 0.001f) {
			waitAWhile = true;
			secondsToWait = aWhile;
		}
	}
	
	public void SetDialoguePlan(DialoguePlan td) {
		if (td != null) {
			thePlan = td;
			doDialogue = true;
		}
	}
	
	/// <summary>
	/// Raises doDialogue even without a plan, but Unsuspend still requires thePlan.
	/// </summary>
	public void SetStartChapter(int sChapter) {
		startChapter = sChapter;
		doDialogue = true;
	}
	
	public void SetAnimationDirection(AnimationPicker.AnimDirection dir) {
		if (dir != AnimationPicker.AnimDirection.None) {
			doAnimationPickerAnimation = true;
			theDirection = dir;
		}
	}
	
	public void SetLookingDirectionTowardsVector(Vector3 tld) {
		changeLookingDirectionTowards = true;
		changeTowards = tld;
	}
	
	/// <summary>
	/// Nothing, like None for directions, means no change and is ignored.
	/// </summary>
	public void SetAnimationState(AnimationPicker.AnimState state) {
		if (state != AnimationPicker.AnimState.Nothing) {
			theState = state;
			doAnimationPickerAnimation = true;
		}
	}
	
	/// <summary>
	/// Sets the target without raising doAnimationPickerAnimation. This is also the object used by
	/// SetLookingDirectionTowardsVector.
	/// </summary>
	public void SetAnimationGameObject(GameObject to) {
		if (to != null) {
			objectToAnimate = to;
		}
	}
	
	public void SetAnimationUsesProtagonist() { // will use Nelly for this animation step
		doAnimationPickerAnimation = true;
		useProtagonist = true;
	}
	
	/// <summary>
	/// Normalises the name through SanityCheckAnim before storing it, e.g. " downLeft " becomes
	/// "LeftDownward".
	/// </summary>
	public void SetAnimationAsString(string ta) {
		if (!string.IsNullOrEmpty(ta)) {
			ta = SanityCheckAnim(ta);
			animationToPerform = ta;
			doAnimationPickerAnimation = true;
		}
	}
	
	// typically sent message will actually be an animation
	public void SetMessageToSend(string mts) {
		if (!string.IsNullOrEmpty(mts)) {
			messageToSend = mts;
			sendMessage = true;
		}
	}
	
	/// <summary>
	/// Raises sendMessage without any text, so Unsuspend only asks the MoveObject to inform on
	/// finish.
	/// </summary>
	public void SetSendMessage() {
		sendMessage = true;
	}
	
	public AnimationStep (GameObject go) {
		if (go != null) {
			objectToAnimate = go;
			doAnimationPickerAnimation = true;
		}
	}
								 
	public AnimationStep (GameObject go, string toAnimate) {
		if (go != null && !string.IsNullOrEmpty(toAnimate)) {
			objectToAnimate = go;
			animationToPerform = toAnimate;
			doAnimationPickerAnimation = true;
		}
	}
	
	// the AnimationStep has the same limits in animating the object as the AnimationPicker
	// (i.e. the AnimationPicker uses the same animation methods as the AnimationStep)
	public AnimationStep (string goName, string toAnimate) {
		// A name equal to the protagonist literal skips the scene search and targets the
		// protagonist. Other names are looked up with GameObject.Find, which finds only active
		// objects. A name that is not found leaves the step without an animation.
		if (!string.IsNullOrEmpty(goName) && !string.IsNullOrEmpty(toAnimate)) {
			bool isPixieName = goName.Equals("Nelly");
			GameObject foundIt = null;
			if (!isPixieName) {
				foundIt = GameObject.Find(goName);
			}
			if (isPixieName || foundIt != null) {
				if (!isPixieName) {
					objectToAnimate = foundIt;
				} else {
					useProtagonist = true;
				}
				animationToPerform = toAnimate;
				doAnimationPickerAnimation = true;
			}
		}
	}
	
	public void AlignTextMiddle(TextMesh theMesh) {
		theMoveObject.AlignTextMiddle(theMesh);
	}
	
	public MoveObject TheObject {
		get {
			return theMoveObject;
		}
	}
	
	// it is assumed that the MoveObject passed is indeed the MoveObject
	// of the gameobject for which the animation should be run
	public void SetMoveObject(MoveObject to) {
		theMoveObject = to;
	}
	
	/// <summary>
	/// Only ever sets the marker; nothing in this class clears it.
	/// </summary>
	public void SetIsStartFragment() {
		if (!isStartFragment) {
			isStartFragment = true;
		}
	}
	
	public void SetIsEndFragment() {
		if (!isEndFragment) {
			isEndFragment = true;
		}
	}
	
	public bool GetIsStartFragment() {
		return isStartFragment;
	}
	
	public bool GetIsEndFragment() {
		return isEndFragment;
	}
	
	// the AnimationPicker needs to be accessed by some classes
	public AnimationPicker.AnimState GetAnimState() {
		return theState;
	}
	
	public AnimationPicker.AnimDirection GetAnimDirection() {
		return theDirection;
	}

	/// <summary>
	/// Absolute move. With _time left at 0 and no immediately flag, MoveObject gets the untimed
	/// overload with false.
	/// </summary>
	public void SetTargetPosition(Vector3 newTargetPosition) {
		_target = newTargetPosition;
		move = true;
	}

	public void SetTargetPosition(Vector3 newTargetPosition, bool immediately) {
		_target = newTargetPosition;
		move = true;
		ourImmediately = immediately;
	}
	
	public void SetTargetPosition(Vector3 newTargetPosition, float time) {
		_target = newTargetPosition;
		move = true;
		_time = time;
	}
	
	public void SetTargetColor(Color32 newTargetColor, bool immediately) {
		_targetColor = newTargetColor;
		color = true;
		ourImmediately = immediately;
	}
	
	public void SetTargetColor(Color32 newTargetColor, float time) {
		_targetColor = newTargetColor;
		color = true;
		_time = time;
	}

	/// <summary>
	/// A zero offset is ignored. Any accepted call also raises the shared relative flag for size
	/// and rotation.
	/// </summary>
	public void SetRelativeTargetPosition(Vector3 newTargetPosition) {
		if (newTargetPosition != Vector3.zero) {
			_target = newTargetPosition;
			move = true;
			relative = true;
		}
	}

	public void SetRelativeTargetPosition(Vector3 newTargetPosition, bool immediately) {
		if (newTargetPosition != Vector3.zero) {
			_target = newTargetPosition;
			move = true;
			relative = true;
			ourImmediately = immediately;
		}
	}
	
	public void SetRelativeTargetPosition(Vector3 newTargetPosition, float time) {
		if (newTargetPosition != Vector3.zero) {
			_target = newTargetPosition;
			move = true;
			_time = time;
			relative = true;
		}
	}

	// the MoveObject needs to access the target at a certain point - therefore make this public
	public Vector3 GetTarget() {
		return _target;
	}

	public void SetTargetSize(Vector3 newTargetSize) {
		_targetSize = newTargetSize;
		grow = true;
	}

	public void SetTargetSize(Vector3 newTargetSize, bool immediately) {
		_targetSize = newTargetSize;
		grow = true;
		ourImmediately = immediately;
	}
	
	public void SetTargetSize(Vector3 newTargetSize, float time) {
		_targetSize = newTargetSize;
		grow = true;
		_time = time;
	}
	
	/// <summary>
	/// Factors within 0.01 of 1 are ignored, e.g. 1.005 is dropped and 1.5 stored.
	/// </summary>
	public void SetRelativeTargetSize (float timesNewSize) {
		if (System.Math.Abs(timesNewSize - 1) > 0.01f) {
			_timesNewSize = timesNewSize;
			grow = true;
			relative = true;
		}
	}

	public void SetRelativeTargetSize (float timesNewSize, bool immediately) {
		if (System.Math.Abs(timesNewSize - 1) > 0.01f) {
			_timesNewSize = timesNewSize;
			grow = true;
			relative = true;
			ourImmediately = immediately;
		}
	}
	
	public void SetRelativeTargetSize (float timesNewSize, float time) {
		if (System.Math.Abs(timesNewSize - 1) > 0.01f) {
			_timesNewSize = timesNewSize;
			grow = true;
			_time = time;
			relative = true;
		}
	}

	/// <summary>
	/// Absolute rotations use _targetRotation as given. Relative ones are stored through
	/// Quaternion.Euler and converted back to angles in Unsuspend.
	/// </summary>
	public void SetTargetRotation(Quaternion newTargetRotation) {
		_targetRotation = newTargetRotation;
		rotate = true;
	}

	public void SetTargetRotation(Quaternion newTargetRotation, bool immediately) {
		_targetRotation = newTargetRotation;
		rotate = true;
		ourImmediately = immediately;
	}
	
	public void SetTargetRotation(Quaternion newTargetRotation, float time) {
		_targetRotation = newTargetRotation;
		rotate = true;
		_time = time;
	}

	/// <summary>
	/// Zero angles are ignored. The round trip through a quaternion normalises the angles, e.g.
	/// (-90, 0, 0) comes back as (270, 0, 0), and (360, 0, 0) is accepted here but arrives as (0,
	/// 0, 0).
	/// </summary>
	public void SetRelativeTargetRotation(Vector3 newTargetRotation) {
		if (newTargetRotation != Vector3.zero) {
			_targetRotation = Quaternion.Euler(newTargetRotation);
			rotate = true;
		 	relative = true;
		}
	}

	public void SetRelativeTargetRotation(Vector3 newTargetRotation, bool immediately) {
		if (newTargetRotation != Vector3.zero) {
			_targetRotation = Quaternion.Euler(newTargetRotation);
			rotate = true;
		 	relative = true;
			ourImmediately = immediately;
		}
	}
	
	public void SetRelativeTargetRotation(Vector3 newTargetRotation, float time) {
		if (newTargetRotation != Vector3.zero) {
			_targetRotation = Quaternion.Euler(newTargetRotation);
			rotate = true;
			_time = time;
		 	relative = true;
		}
	}
	
	/// <summary>
	/// Visibility requests are exclusive in Unsuspend, with precedence invisible, visible, only
	/// visible, only invisible.
	/// </summary>
	public void MakeInvisible() {
		makeInvisible = true;
	}
	
	public void MakeImmediatelyInvisible() {
		makeInvisible = true;
		ourImmediately = true;
	}
	
	public void MakeVisible() {
		makeVisible = true;
	}
	
	public void MakeOnlyVisible() {
		makeOnlyVisible = true;
	}
	
	public void MakeOnlyInvisible() {
		makeOnlyInvisible = true;
	}
	
	public void StopEmitter() {
		stopEmitter = true;
	}
	
	public void StartEmitter() {
		startEmitter = true;
	}
	
	/// <summary>
	/// The name goes to MoveObject.SetDestructSequence; the parameterless SetDestructSequence below
	/// leaves it null.
	/// </summary>
	public void Destroy(string name) {
		destruct = true;
		destructName = name;
	}
	
	// no name is going to be set
	public void SetDestructSequence() {
		destruct = true;
	}
	
	public void SetEffectsPlayer(EffectsPlayer ep) {
		theEffects = ep;
	}
	
	/// <summary>
	/// A sound effect plays only when no regular sound is pending in the same call.
	/// </summary>
	public void SetSoundEffect(string tn) {
		soundFX = true;
		soundName = tn;
	}
	
	/// <summary>
	/// Overwrites theEffects with null, so Unsuspend fetches an EffectsPlayer from the persistent
	/// object.
	/// </summary>
	public void PlaySound(string sound) {
		PlaySound(null, sound, false);
	}
	
	public void PlaySound(EffectsPlayer ep, string sound) {
		PlaySound(ep, sound, false);
	}
	
	public void PlaySound(EffectsPlayer ep, string sound, bool isSpry) {
		playSound = true;
		theEffects = ep;
		soundName = sound;
		isSprySound = isSpry;
	}
	
	// optionally: separate emitter object, which can be used if we
	// need e.g. two aquarium sounds (for giving them different falloffs)
	public void SetSoundSource(string s) {
		if (!string.IsNullOrEmpty(s)) {
			withSource = true;
			sourceName = s;
		}
	}
	
	public void SetOverlay(string oName) {
		if (!string.IsNullOrEmpty(oName)) {
			showOverlay = true;
			overlayName = oName;
		}
	}

	public float TimeBeforeStart {
		get {
			return timeBeforeStart;
		}
	}

	public float TimeAfterStart {
		get {
			return timeAfterStart;
		}
	}

	public void SetTimeBeforeStart (float time) {
		timeBeforeStart = time;
	}

	public void SetTimeAfterStart (float time) {
		timeAfterStart = time;
	}
	
	// for use in Altair's Story parts
	public void SetTargetDistanceForSC(float dist, MoveObject sizeM) {
		// Takes effect in Unsuspend only when dist exceeds 0.01, sizeM exists and no grow action
		// is pending; the move reuses the shared _time.
		useSizeController = true;
		newDistance = dist;
		sizeCMO = sizeM;
	}
	
	/// <summary>
	/// Searches for the tagged object only while none is cached. If none exists, every later call
	/// searches again.
	/// </summary>
	private void InitializePersist() {
		if (persist == null) {
			persist = GameObject.FindGameObjectWithTag("PersistentTag");
		}
	}
	
	/// <summary>
	/// Each helper reuses a cached component and otherwise pulls it from the persistent object; a
	/// missing object leaves the field null.
	/// </summary>
	private void InitializeCalls() {
		if (theCalls == null) {
			InitializePersist();
			if (persist != null) {
				theCalls = persist.GetComponent<FunctionCalls>();
			}
		}
	}
	
	private void InitializeGui() {
		if (theGui == null) {
			InitializePersist();
			if (persist != null) {
				theGui = persist.GetComponent<Gui>();
			}
		}
	}
	
	private void InitializeEffects() {
		if (theEffects == null) {
			InitializePersist();
			if (persist != null) {
				theEffects = persist.GetComponent<EffectsPlayer>();
			}
		}
	}
	
	/// <summary>
	/// Maps loose direction text onto fixed animation names. A trim happens only when the text
	/// contains a space, and the single-character 'o' and 'u' tests filter before the
	/// case-insensitive searches. Compound forms are checked before plain sides, e.g. "upright"
	/// returns "RightUpward" and "Walk left" returns "Left". Unmatched text comes back unchanged.
	/// </summary>
	private static string SanityCheckAnim(string toChangeTo) {
		const StringComparison defaultComparison = StringComparison.OrdinalIgnoreCase;
		bool checkUpward = true;
		if (toChangeTo.IndexOf(' ') > -1) {
			toChangeTo = toChangeTo.Trim();
		}
		if (toChangeTo.IndexOf('o') > -1 || toChangeTo.IndexOf('O') > -1) {
			if (toChangeTo.IndexOf("down", defaultComparison) >= 0) {
				if (toChangeTo.IndexOf("rightdownward", defaultComparison) >= 0) {
					return "RightDownward";
				}
				if (toChangeTo.IndexOf("leftdownward", defaultComparison) >= 0) {
					return "LeftDownward";
				}
				if (toChangeTo.IndexOf("downwardright", defaultComparison) >= 0) {
			   		return "RightDownward";
				}
				if (toChangeTo.IndexOf("downwardleft", defaultComparison) >= 0) {
					return "LeftDownward";
				}
				if (toChangeTo.Length == 4 && toChangeTo.Equals("down")) {
					return "Downward";
				}
				if (toChangeTo.IndexOf("downright", defaultComparison) >= 0) {
					return "RightDownward";
				}
				if (toChangeTo.IndexOf("downleft", defaultComparison) >= 0) {
			   		return "LeftDownward";
				}
				// Text containing "down" but no known down form skips the up checks and can still
				// only become Left or Right, e.g. "sitdown" is returned unchanged.
				checkUpward = false;
			}
		}
		if (checkUpward && (toChangeTo.IndexOf('u') > -1 || toChangeTo.IndexOf('U') > -1)) {
			if (toChangeTo.IndexOf("up", defaultComparison) >= 0) {
				if (toChangeTo.IndexOf("rightupward", defaultComparison) >= 0) {
					return "RightUpward";
				}
				if (toChangeTo.IndexOf("leftupward", defaultComparison) >= 0) {
					return "LeftUpward";
				}
				if (toChangeTo.IndexOf("upwardright", defaultComparison) >= 0) {
			   		return "RightUpward";
				}
				if (toChangeTo.IndexOf("upwardleft", defaultComparison) >= 0) {
					return "LeftUpward";
				}
				if (toChangeTo.Length == 2 && toChangeTo.Equals("up")) {
					return "Upward";
				}
				if (toChangeTo.IndexOf("upright", defaultComparison) >= 0) {
					return "RightUpward";
				}
				if (toChangeTo.IndexOf("upleft", defaultComparison) >= 0) {
			   		return "LeftUpward";
				}
			}
		}
		// Reached when no up or down form matched, so a plain side wins, with left checked before
		// right.
		if (toChangeTo.IndexOf("left", defaultComparison) >= 0) {
			return "Left";
		}
		if (toChangeTo.IndexOf("right", defaultComparison) >= 0) {
			return "Right";
		}
		return toChangeTo;
	}

	/// <summary>
	/// Carries out the pending actions. A pending level load is handled alone and the rest of the
	/// step is skipped for this call; loadALevel is cleared only when BackgroundEventsClass was
	/// found.
	/// </summary>
	public void Unsuspend() {
		if (loadALevel && levelToLoad >= 0) {
			InitializePersist();
			if (persist != null) {
				BackgroundEventsClass bec = persist.GetComponent<BackgroundEventsClass>();
				if (bec != null) {
					loadALevel = false;
					// The base wait is 1 second, and added time below 0.1 counts as none, e.g. 2.5
					// extra gives 3.5 and 0.05 gives 1.
					if (!addTimeForLoad || timeToAddToLoad < 0.1f) {
						bec.LoadLevelForApp(levelToLoad, whiteWipe, 1f);
					} else {
						bec.LoadLevelForApp(levelToLoad, whiteWipe, timeToAddToLoad + 1f);
					}
				}
			}
		} else {
			
			// Blocking wins over unblocking when both are pending. Neither flag is reset here, so
			// each later call repeats the request.
			if (blockInput) {
				InitializeCalls();
				if (Mathf.Abs(blockSeconds) > 0.01f) {
					theCalls.BlockInputForSeconds(blockSeconds);
				} else {
					theCalls.BlockTouchEvents();
				}
			} else if (unblockNow) {
				InitializeCalls();
				theCalls.UnblockTouchEvents();
			}
			
			// Only one camera action runs per call: a move first, then enabling, then the two
			// disables, each clearing its own flag.
			if (theCamController != null) {
				if (moveCameraAlong) {
					if (!moveCameraManually) {
						// A step that ends a fragment without starting one uses the overload with
						// the extra true argument.
						if (isEndFragment && !isStartFragment) {
							theCamController.MoveCamera(posToMoveCameraTo,
							                            timeForCameraMovement,
							                            false,
							                            true,
							                            desiredCameraSpeed);
						} else {
							theCamController.MoveCamera(posToMoveCameraTo,
							                            timeForCameraMovement,
							                            false,
							                            desiredCameraSpeed);
						}
					} else {
						theCamController.MoveCamera(posToMoveCameraTo,
						                            timeForCameraMovement,
						                            true,
						                            desiredCameraSpeed);
					}
					moveCameraAlong = false;
				} else if (enableCameraMovement) {
					theCamController.DisableTheHorizontalMovement(false);
					theCamController.DisableTheVerticalMovement(false);
					enableCameraMovement = false;
				} else {
					if (disableCameraHorizontal) {
						theCamController.DisableTheHorizontalMovement(true);
						disableCameraHorizontal = false;
					}
					if (disableCameraVertical) {
						theCamController.DisableTheVerticalMovement(true);
						disableCameraVertical = false;
					}
				}
			}
			
			// Text, dialogue and achievement are exclusive per call in that order; those not run
			// stay pending for a later call.
			if (displaySingleString) {
				InitializeCalls();
				if (stringToDisplay != 0) {
					theCalls.DisplayStringWithNumber(stringToDisplay);
				} else if (!string.IsNullOrEmpty(theActualString.Value)) {
					theCalls.DisplayString(theActualString);
				}
				displaySingleString = false;
			} else if (doDialogue && thePlan != null) {
				InitializeGui();
				if (startChapter == 0) {
		    		theGui.DisplayTheDialogue(thePlan);
				} else {
		    		theGui.DisplayTheDialogue(thePlan, startChapter);
				}
				doDialogue = false;
			} else if (reportAchievement) {
				if (!string.IsNullOrEmpty(achievementName)) {
					InitializeCalls();
					theCalls.ReportAchievement(achievementName);
				}
				reportAchievement = false;
			}
			
			if (showTutorialNote) {
				InitializeGui();
				theGui.DisplayTutorialNote(textForTutorialNote);
				showTutorialNote = false;
			} else if (showOverlay) {
				InitializeCalls();
				theCalls.ShowOverlay(overlayName);
				showOverlay = false;
			}
			
			// Extends the delay read through TimeAfterStart, e.g. 1 second plus a 2-second wait
			// gives 3. Clearing the flag stops a second call from adding it again.
			if (waitAWhile) {
				timeAfterStart = timeAfterStart + secondsToWait;
				waitAWhile = false;
			}
			
			// Bubble changes pre-empt the background settings in the same call. Unity's bool
			// conversion treats a missing GameObject or component as false.
			if ((reverse || bubbleChange || changeBubbleSide) && !string.IsNullOrEmpty(bubbleName)) {
				InitializeCalls();
				GameObject toChange = theCalls.GameObjectFind(bubbleName);
				if (toChange) {
					ObjectInteractive oi = toChange.GetComponent<ObjectInteractive>();
					if (oi) {
						if (reverse) {
							oi.ReverseSpeechbubbleOffset();
							reverse = false;
						} else if (bubbleChange  && changeBubbleTo != Vector2.zero) {
							oi.OffsetForSpeechBubble = changeBubbleTo;
							bubbleChange = false;
						} else if (changeBubbleSide) {
							oi.ChangeBubbleSideTo(bubbleDirection);
							changeBubbleSide = false;
						}
					}
				}
			} else if (setBGPosition || setBGSize) {
				// Size is sent before position, and both flags are cleared together.
				InitializeCalls();
				if (setBGSize) {
					theCalls.SetBackgroundSizeValue(bgSize);
				}
				if (setBGPosition) {
					theCalls.SetBackgroundPositionValues(bgPosition);
				}
				setBGPosition = false;
				setBGSize = false;
			}
			
			// setFlag stays raised while PersistentScript is missing, so the write is retried on
			// the next call.
			if (setFlag && !string.IsNullOrEmpty(flagToSet)) {
				InitializePersist();
				if (persist != null) {
					PersistentScript ps = persist.GetComponent<PersistentScript>();
					if (ps != null) {
						ps.Set(flagToSet, valueToSet);
						setFlag = false;
					}
				}
			}
			
			// Collect, remove and rename are exclusive per call in that order. Collect and remove
			// stay pending while their names are empty, which also keeps the later options from
			// running.
			if (collectItem) {
				if (!string.IsNullOrEmpty(objectToCollect)) {
					InitializeCalls();
					// The no-notify choice belongs to this collect and is reset with it.
					if (!dontNotifyOfCollect) {
						theCalls.CollectToInventoryDirectly(objectToCollect);
					} else {
						theCalls.CollectToInventoryDirectlyAndDontNotify(objectToCollect);
					}
					dontNotifyOfCollect = false;
					collectItem = false;
				}
			} else if (removeItem) {
				if (!string.IsNullOrEmpty(objectToRemove)) {
					InitializeCalls();
					theCalls.RemoveFromInventoryDirectly(objectToRemove);
					removeItem = false;
				}
			} else if (renameItem &&
			    !string.IsNullOrEmpty(objectToRenameNewName) &&
			    !string.IsNullOrEmpty(objectToRenameOldName)) {
				InitializeCalls();
				theCalls.ChangeNameOfObjectInInventoryDirectly(objectToRenameOldName, objectToRenameNewName);
				renameItem = false;
			}
			
			// Animation name, direction and state are each sent, in that order, when set; the
			// protagonist path ignores objectToAnimate. Looking direction and app speed only run
			// when no animation is pending.
			if (doAnimationPickerAnimation) {
				InitializeCalls();
				if (!string.IsNullOrEmpty(animationToPerform)) {
					if (!useProtagonist) {
						if (objectToAnimate != null) {
							theCalls.ChangeAnimationOfObject(animationToPerform, objectToAnimate, false);
						}
					} else {
						theCalls.ChangeAnimationOfProtagonist(animationToPerform, false);
					}
				}
				if (theDirection != AnimationPicker.AnimDirection.None) {
					if (!useProtagonist) {
						if (objectToAnimate != null) {
							theCalls.ChangeAnimationOfObject(theDirection, objectToAnimate, false);
						}
					} else {
						theCalls.ChangeAnimationOfProtagonist(theDirection, false);
					}
				}
				if (theState != AnimationPicker.AnimState.Nothing) {
					if (!useProtagonist) {
						if (objectToAnimate != null) {
							theCalls.ChangeAnimationOfObject(theState, objectToAnimate, false);
						}
					} else {
						theCalls.ChangeAnimationOfProtagonist(theState, false);
					}
				}
				doAnimationPickerAnimation = false;
			} else if (changeLookingDirectionTowards) {
				// Without objectToAnimate the looking-direction flag stays pending.
				if (objectToAnimate != null) {
					InitializeCalls();
					theCalls.ChangeLookingDirectionOfCharacterToVector(changeTowards, objectToAnimate);
					changeLookingDirectionTowards = false;
				}
			} else if (setAppSpeed) {
				InitializeCalls();
				theCalls.SetAppSpeed(appSpeed);
				setAppSpeed = false;
			}
			
			// All changes are made between Suspend and Unsuspend on the MoveObject. move, grow,
			// rotate and colour are not cleared, so another call to this method sends them again.
			if (theMoveObject != null) {
				theMoveObject.Suspend();		
				if (move) {
					if (!relative) {
						if (_time > 0) {
							// Absolute timed moves pass isStartFragment, while relative timed
							// moves below always pass true.
							theMoveObject.SetTargetPosition(_target, _time, isStartFragment);
						} else {
							theMoveObject.SetTargetPosition(_target, ourImmediately);
						}
					} else {
						if (_time > 0) {
							theMoveObject.SetRelativeTargetPosition(_target, _time, true);
						} else {
							theMoveObject.SetRelativeTargetPosition(_target, ourImmediately);
						}
					}
				}
				if (grow) {
					if (!relative) {
						if (_time > 0) {
							theMoveObject.SetTargetSize(_targetSize, _time);
						} else {
							theMoveObject.SetTargetSize(_targetSize, ourImmediately);
						}
	                } else {
						if (_time > 0) {
	                    theMoveObject.SetRelativeTargetSize(_timesNewSize, _time);
						} else {
	                    theMoveObject.SetRelativeTargetSize(_timesNewSize, ourImmediately);
	                    	}
	                }
	    		} else if (useSizeController && newDistance > 0.01f && sizeCMO) {
					// Keeps sizeCMO's x and y, sets z to newDistance over the shared _time and
					// starts it with Unsuspend. The flag is cleared first so this runs once.
					useSizeController = false;
					Vector3 oldP = sizeCMO.GetPosition();
					sizeCMO.SetTargetPosition(new Vector3(oldP.x, oldP.y, newDistance), _time);
					sizeCMO.Unsuspend();
	    		}
				if (rotate) {
					if (!relative) {
						if (_time > 0) {
							theMoveObject.SetTargetRotation(_targetRotation, _time);
						} else {
							theMoveObject.SetTargetRotation(_targetRotation, ourImmediately);
						}
					} else {
						if (_time > 0) {
							// Relative rotation is handed over as Euler angles in the 0 to 360
							// range produced by eulerAngles.
							theMoveObject.SetRelativeTargetRotation(_targetRotation.eulerAngles, _time);
						} else {
							theMoveObject.SetRelativeTargetRotation(_targetRotation.eulerAngles, ourImmediately);
						}
					}
				}
				// Colour pre-empts the emitter requests, and starting the emitter is only reached
				// when no stop is pending.
				if (color) {
					if (_time > 0) {
						theMoveObject.SetTargetColor(_targetColor, _time);
					} else {
						theMoveObject.SetTargetColor(_targetColor, ourImmediately);
					}
				} else if (stopEmitter) {
					theMoveObject.StopEmitter();
					stopEmitter = false;
				} else if (startEmitter) {
					theMoveObject.StartEmitter();
					startEmitter = false;
				}
				if (makeInvisible) {
					theMoveObject.MakeInvisible(ourImmediately);
					makeInvisible = false;
				} else if (makeVisible) {
					theMoveObject.MakeVisible();
					makeVisible = false;
				} else if (makeOnlyVisible) {
					theMoveObject.MakeOnlyVisible();
					makeOnlyVisible = false;
				} else if (makeOnlyInvisible) {
					theMoveObject.MakeOnlyInvisible(true);
					makeOnlyInvisible = false;
				}
				if (destruct) {
					theMoveObject.SetDestructSequence(destructName, false);
					destruct = false;
				}
				// Any message text is used once and then emptied; the inform-on-finish request is
				// made whether or not text was set.
				if (sendMessage) {
					if (!string.IsNullOrEmpty(messageToSend)) {
						theMoveObject.SetMessage(messageToSend);
						messageToSend = string.Empty;
					}
					theMoveObject.SetInformOnFinished();
					sendMessage = false;
				}
				theMoveObject.Unsuspend();
			}
			
			// A regular sound wins over a sound effect, and the effects player is fetched from the
			// persistent object when none was given.
			if (playSound &&
			    !string.IsNullOrEmpty(soundName))
			{
				InitializeEffects();
				// Spry sounds ignore any source name.
				if (!isSprySound) {
					if (withSource) {
						theEffects.PlaySound(soundName, sourceName);
					} else {
						theEffects.PlaySound(soundName);
					}
					playSound = false;
					withSource = false;
				} else {
					theEffects.PlaySound(soundName, true);
					playSound = false;
				}
			} else if (soundFX && !string.IsNullOrEmpty(soundName)) {
				InitializeEffects();
				if (withSource) {
					theEffects.DoSoundEffect(soundName, sourceName);
				} else {
					theEffects.DoSoundEffect(soundName);
				}
				soundFX = false;
				withSource = false;
			}
			
			// Both invocations are delayed by 0.01 seconds through Unity's Invoke, and the
			// FunctionCalls target takes precedence when both are set.
			if (functionByName && !string.IsNullOrEmpty(functionName)) {
				InitializeCalls();
				theCalls.Invoke(functionName, 0.01f);
				functionByName = false;
			} else if (functionByNameInObject && !string.IsNullOrEmpty(functionName) && theObjectInteractive != null) {
				theObjectInteractive.Invoke(functionName, 0.01f);
				functionByNameInObject = false;
			}
			
			// The layer name and position are sent as last set, including their defaults when only
			// one of them was given.
			if (changeLayering && !string.IsNullOrEmpty(objectNameForLayer)) {
				InitializeCalls();
				theCalls.SetLayerForObject(objectNameForLayer, layerName, layerPos);
				changeLayering = false;
			}
			
			// fadeIn is passed negated. A stored reciprocal of 0.01 or less, e.g. 0.005 from a
			// 200-second request, is sent as 1, and whiteWipe is reset together with the wipe.
			if (wipe && !string.IsNullOrEmpty(wipeType)) {
				InitializeCalls();
				if (timeForWipe > 0.01f) {
					theCalls.DoWipe(wipeType, timeForWipe, !fadeIn, whiteWipe);
				} else {
					theCalls.DoWipe(wipeType, 1f, !fadeIn, whiteWipe);
				}
				wipe = false;
				whiteWipe = false;
			}
		}
	}
}
