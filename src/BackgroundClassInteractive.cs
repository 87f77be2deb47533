using System;
using UnityStandardAssets.ImageEffects;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class BackgroundClassInteractive : ObjectInteractive
{
    /// <summary>
    /// Key under which the protagonist's entries are kept in currentPositions, currentSizes,
    /// finalWalkways and the component caches; Awake also gives the spawned instance this name.
    /// </summary>
    private const string ProtagonistName = "Nelly";
    private const string BackgroundTag = "BackgroundTag";
    private const string BackgroundString = "Background";
    /// <summary>
    /// When true, LateUpdate camera following, the camera stop on clearing a path and the per-step
    /// camera targets set in QueueCharacterMovement are all skipped.
    /// </summary>
    public bool FullScreen = false;
    public string ActivatedSettingsForScene;
    public string InInventoryForScene;

    /// <summary>
    /// Selects camera behaviour by value: 1 makes LateUpdate follow the protagonist every frame, 0
    /// makes PostprocessMovementQueue assign camera timings to each step, and 1, 4 and 5 leave out
    /// the camera target QueueCharacterMovement otherwise attaches to protagonist steps.
    /// </summary>
    public int CameraControllerInUse = 0;

    /// <summary>
    /// Empty strings keep the prefab's own animation state and direction; Awake applies non-empty
    /// values only when ShowNelly is set.
    /// </summary>
    public string NellyStartState = string.Empty;
    public string NellyStartDirection = string.Empty;

    /// <summary>
    /// Decides visibility in Awake; when false the protagonist is hidden, her AudioListener is
    /// disabled and Touched ignores clicks.
    /// </summary>
    public bool ShowNelly = false;

    public GameObject NellyPrefab;

    /// <summary>
    /// NellyWithoutShadow takes precedence: with both flags set the shadow object is deactivated
    /// rather than halved.
    /// </summary>
    public bool NellyWithoutShadow = false;
    public bool NellysShadowHalfSize = false;

    /// <summary>
    /// Multiplies the prefab's own x and y size and is applied only together with a non-zero
    /// NellysStartPosition; 0 keeps the prefab size. Example: prefab size (2, 2) and 0.6 give (1.2,
    /// 1.2).
    /// </summary>
    public float NellyStartSize = 0f;

    /// <summary>
    /// An all-zero start position keeps the prefab's placement; a z between 20 and 22 is replaced
    /// by 21.99, the plane walkways are moved to as well.
    /// </summary>
    public Vector3 NellysStartPosition;
    public bool NellyDiffuseShader = false;

    /// <summary>
    /// Read by GetOriginalBackgroundSize, which reports 800×600 unless both values are above 1.
    /// </summary>
    public int OriginalBackgroundX = 0;
    public int OriginalBackgroundY = 0;

    public Vector3 PositionFarRight;
    public Vector3 PositionFarLeft;

    public string ReverbFilterForRoom;

    public bool useSlideRegions = false;
    public int comfortZoneXInPercent;
    public int comfortZoneYInPercent;

    public float degreesOfMovement;

    /// <summary>
    /// Facing chosen by MoveFromPositionToGoal when hinting is requested; it is applied directly
    /// only when the move produces no path steps.
    /// </summary>
    AnimationPicker.AnimDirection hint = AnimationPicker.AnimDirection.None;

    /// <summary>
    /// With this set, the protagonist's scale follows an object named SizeController: Update sets
    /// the scale to 22 divided by that object's z, so a size s is expressed as z = 22 / s. Example:
    /// size 0.5 corresponds to z 44.
    /// </summary>
    public bool UseSizeController2 = false;

    public bool useNewGamePadAlgo = false;

    AnimationPicker nellyAnimations;

    private Vector3 nellysPrefabsSize;

    private MoveObject nellyMover = null;

    private GameObject nelly;

    private List<GameObject> walkways;
    private List<GameObject> polygonWalkways;

    /// <summary>
    /// Built by FinalizeWalkways from the rectangular walkways; null before that, and
    /// AreWalkwaysReady reports false until it exists and has finished building.
    /// </summary>
    WalkingPath theRelevantWays;

    /// <summary>
    /// Parallel arrays filled by FirstSortWalkbehinds: each renderer is paired with the y of its
    /// base, which ResortWalkbehinds compares with the protagonist's y.
    /// </summary>
    Renderer[] walkbehindRenderers;
    float[] walkbehindFloats;

    /// <summary>
    /// Last size factor above 0.05 computed in QueueCharacterMovement, reused for goals whose
    /// walkway supplies no scale data; reset to 0 when a clear suspends the protagonist's movement.
    /// </summary>
    float scaleFactorCache = 0;

    /// <summary>
    /// Protagonist y at the last walkbehind sort; without a forced sort only walkbehinds whose base
    /// lies between this value and the new y are re-ordered.
    /// </summary>
    float lastYVectorOfNelly = 0;

    CameraController theCamera;

    /// <summary>
    /// Character name to the walkway that character's last planned path ends on;
    /// MoveFromPositionToGoal starts the next path from it when the start still lies on it.
    /// </summary>
    Dictionary<string, GameObject> finalWalkways = new Dictionary<string, GameObject>();

    /// <summary>
    /// Music fade state shared by the duck methods and Update. duckingInProgress means a fade is
    /// running. duckingActive selects which of Update's two branches runs, and so what the flags
    /// become at the end: a fade begun with it false sets it true, one begun with it true clears
    /// it. forceDuckingActive blocks DuckNow and UnDuckNow, and initialVolume is the base that
    /// relative ducks and volume steps scale.
    /// </summary>
    AudioSource theBGMusic;
    bool duckingActive = false;
    bool duckingInProgress = false;
    float initialVolume;
    float _startVolume;
    float _targetVolume;
    float _tD;
    float _timeToDuck;
    bool forceDuckingActive = false;

    
    /// <summary>
    /// Walkway name to the renderer bounds recorded when it was indexed; all walkway hit tests use
    /// these stored axis-aligned boxes rather than live transforms, and walkways whose renderer was
    /// disabled at indexing have no entry.
    /// </summary>
    Dictionary<string, Bounds> walkwaynameToBounds;

    /// <summary>
    /// 0 means the level number has not been read yet; Awake and MoveFromPositionToGoal both fill
    /// it.
    /// </summary>
    int loadedLevel = 0;

    Transform cameraTransform;

    Transform sc2Trans;
    Transform nellyTrans;

    MoveObject scMO;

    /// <summary>
    /// Non-zero only while MoveNellyToSpecificPosition runs; it makes QueueCharacterMovement keep
    /// the requested y instead of clamping it to a walkway edge and lowering it by the size offset.
    /// </summary>
    Vector3 importantPositionToGetTo = Vector3zero;

    bool sliderSelected = false;

    /// <summary>
    /// Component caches keyed by character name, filled on first lookup and reused afterwards
    /// instead of calling GetComponent again.
    /// </summary>
    Dictionary<string, MoveObject> moCache = new Dictionary<string, MoveObject>();
    Dictionary<string, AnimationPicker> apCache = new Dictionary<string, AnimationPicker>();

    bool StartDone = false;

    /// <summary>
    /// All-zero vectors serve as the unset marker across this class, so a real position exactly at
    /// the origin is treated as unset.
    /// </summary>
    readonly static Vector3 Vector3zero = new Vector3(0, 0, 0);

    /// <summary>
    /// Gamepad selection state is static, so every instance shares it; outLeftField, (2000, 2000),
    /// marks that no controller point is selected.
    /// </summary>
    static Vector2 lastGamePadDir;
    static Vector2 lastGeneralGamePadDir;
    Vector2 currentNellyPos = Vector2.zero;
    Vector3 currentNellySize = Vector3zero;
    static Vector2 outLeftField = new Vector2(2000f, 2000f);
    Vector2 lastNellyPos = Vector2.zero;

    static Vector2 nextControllerPoint = outLeftField;
    GameObject nextControllerPointObject;
    /// <summary>
    /// Controller points keyed by their x-y position; the value is null for the two points
    /// IndexControllerPoints estimates from walkway ends.
    /// </summary>
    Dictionary<Vector2, GameObject> controllerPoints = new Dictionary<Vector2, GameObject>();

    Vector2 aimForWithGamePad = (Vector2)Vector3zero;
    public int GetNoOfControllerPoints()
    {
        return controllerPoints.Count;
    }

    /// <summary>
    /// A null or empty dictionary is ignored, which leaves the current points in place.
    /// </summary>
    public void SetControllerPoints(Dictionary<Vector2, GameObject> cp)
    {
        if (cp != null && cp.Count > 0)
        {
            controllerPoints = cp;
        }
    }

    /// <summary>
    /// Refreshes currentNellySize from the mover when one can be found and returns its z; without a
    /// mover the last stored value is returned.
    /// </summary>
    public float GetCurrentNellySize()
    {
        if (nellyMover == null)
        {
            nellyMover = theCalls.GetNellyMover();
        }
        if (nellyMover != null)
        {
            currentNellySize = nellyMover.GetSize();
        }
        return currentNellySize.z;
    }

    [HideInInspector]
    public Dictionary<string, Vector3> currentPositions = new Dictionary<string, Vector3>();
    [HideInInspector]
    public Dictionary<string, float> currentSizes = new Dictionary<string, float>();
    [HideInInspector]
    public Vector3 PositionCache = Vector3zero;

    [HideInInspector]
    public bool MovieActive = false;

    [HideInInspector]
    public float FinalSize = 0;

    [HideInInspector]
    public bool followNellyWithCamera = false;

    static string nellyTag = "NellyTag";

    /// <summary>
    /// Resolves the music source in order: an AudioSource on this object, then one on the object
    /// named BGSound, found via theCalls or a scene search. theBGMusic stays null when neither
    /// exists, and callers check for that.
    /// </summary>
    public void SetBGAudioSource()
    {
        if (theBGMusic == null)
        {
            theBGMusic = gameObject.GetComponent<AudioSource>();
        }
        if (theBGMusic == null)
        {
            GameObject temp = null;
            if (theCalls)
            {
                temp = theCalls.GameObjectFind("BGSound");
            }
            else
            {
                temp = GameObject.Find("BGSound");
            }
            if (temp)
            {
                theBGMusic = temp.GetComponent<AudioSource>();
            }
        }
    }

    /// <summary>
    /// Fades music to a fraction of initialVolume over the given number of seconds. Example:
    /// initialVolume 0.8 and finalVolume 0.5 give a target of 0.4. The call is ignored while a fade
    /// runs, while ducked or while a forced duck holds. initialVolume is re-read from the source
    /// when it is still near zero.
    /// </summary>
    public void DuckNow(float finalVolume, float duration)
    {
        if (!duckingInProgress && !duckingActive && !forceDuckingActive)
        {
            SetBGAudioSource();
            if (theBGMusic != null)
            {
                if (Math.Abs(initialVolume) < 0.01f)
                {
                    initialVolume = theBGMusic.volume;
                }
                _startVolume = initialVolume;
                _targetVolume = finalVolume * _startVolume;
                _tD = 0;
                _timeToDuck = duration;
                duckingInProgress = true; //start behaviour
            }
        }
    }

    /// <summary>
    /// Fades back to initialVolume, but only from a ducked state or a running fade and not during a
    /// forced duck. With initialVolume near zero the target is twice the current volume, for
    /// example 0.2 to 0.4, which reverses the default half-volume duck.
    /// </summary>
    public void UnDuckNow(float duration)
    {
        if (duckingActive || duckingInProgress)
        {
            if (!forceDuckingActive)
            {
                SetBGAudioSource();
                if (theBGMusic != null)
                {
                    _startVolume = theBGMusic.volume;
                    if (Math.Abs(initialVolume) > 0.01f)
                    {
                        _targetVolume = initialVolume;
                    }
                    else
                    {
                        _targetVolume = 2f * _startVolume;
                    }
                    _tD = 0;
                    _timeToDuck = duration;
                    duckingInProgress = true; //start behaviour
                }
            }
        }
    }

    public void ResetPositionCache(Vector3 pos)
    {
        PositionCache = pos;
    }

    /// <summary>
    /// Silences the music at once: disabledMusic stops Update from running fades, and
    /// forceDuckingActive makes DuckNow and UnDuckNow do nothing.
    /// </summary>
    public void BGMusicOff()
    {
        _targetVolume = 0f;
        duckingInProgress = false;
        forceDuckingActive = true;
        theBGMusic.volume = 0f;

        disabledMusic = true;

    }

    /// <summary>
    /// Unlike DuckNow, finalVolume here is absolute and other duck states do not block the call.
    /// Duration is raised to at least 0.01 so Update's division by _timeToDuck stays finite. At a
    /// current volume of 0.05 or less, the fade starts from initialVolume and completes almost at
    /// once. The start volume is saved in thousandths as the setting preDuckVol, for example 0.65
    /// as 650, for UnDuckForceDuck to restore.
    /// </summary>
    public void ForceDuckToVolume(float finalVolume, float duration)
    {
        SetBGAudioSource();
        if (theBGMusic != null)
        {
            if (duration < 0.01f)
            {
                duration = 0.01f;
            }
            _startVolume = theBGMusic.volume;
            if (_startVolume <= 0.05f)
            {
                _startVolume = initialVolume;
                _timeToDuck = 0.01f;
            }
            else
            {
                _timeToDuck = duration;
            }
            _targetVolume = finalVolume;
            _tD = 0;
            duckingInProgress = true;
            forceDuckingActive = true;
            SetValueForSetting("preDuckVol", (int)(_startVolume * 1000));

        }
    }

    /// <summary>
    /// Sets the volume at once to intVol tenths of initialVolume and cancels any fade and ducked
    /// state; values above 10 are ignored. Example: 7 with initialVolume 0.8 gives 0.56.
    /// </summary>
    public void IncreaseMusicVolumeTo(int intVol)
    {
        if (intVol > 10)
        {
            return;
        }
        if (theBGMusic == null)
        {
            SetBGAudioSource();
        }
        float fracVol = intVol / 10f;
        if (fracVol > 1f)
        {
            return;
        }
        float theVol = fracVol;

        duckingInProgress = false;
        duckingActive = false;

        theBGMusic.volume = initialVolume * theVol;
    }

    /// <summary>
    /// Works like IncreaseMusicVolumeTo but ignores negative values instead of values above 10.
    /// </summary>
    public void DecreaseMusicVolumeTo(int intVol)
    {
        if (intVol < 0)
        {
            return;
        }
        if (theBGMusic == null)
        {
            SetBGAudioSource();
        }
        float fracVol = intVol / 10f;
        if (fracVol < 0f)
        {
            return;
        }
        float theVol = fracVol;

        duckingInProgress = false;
        duckingActive = false;

        theBGMusic.volume = initialVolume * theVol;
    }

    /// <summary>
    /// Fades to the volume saved by ForceDuckToVolume (a stored 650 restores 0.65) and lifts the
    /// forced duck so DuckNow and UnDuckNow work again; duckingActive is left as it was.
    /// </summary>
    public void UnDuckForceDuck(float duration)
    {
        SetBGAudioSource();
        if (theBGMusic != null)
        {
            _startVolume = theBGMusic.volume;
            _targetVolume = GetValueForSetting("preDuckVol") / 1000f;
            _tD = 0;
            _timeToDuck = duration;

            forceDuckingActive = false;

            duckingInProgress = true; //start behaviour

        }

    }

    /// <summary>
    /// Fades to an absolute volume and lifts a forced duck. Setting duckingActive first routes the
    /// fade through Update's second branch, which ends with both flags cleared, the plain unducked
    /// state.
    /// </summary>
    public void UnDuckToVolumeInTime(float volume, float duration)
    {
        SetBGAudioSource();
        if (theBGMusic != null)
        {

            _startVolume = theBGMusic.volume;
            _targetVolume = volume;
            duckingActive = true;
            _tD = 0;
            _timeToDuck = duration;

            forceDuckingActive = false;

            duckingInProgress = true; //start behaviour

        }
    }

    public void UnDuckNow()
    {
        UnDuckNow(1.5f);
    }

    public void DuckNow(float finalVolume)
    {
        DuckNow(finalVolume, 1.5f);
    }

    public void DuckNow()
    {
        DuckNow(0.5f, 1.5f);
    }

    bool disabledMusic = false;

    public bool AreWalkwaysReady()
    {
        if (theRelevantWays != null && !theRelevantWays.stillBuilding)
        {
            return true;
        }
        return false;
    }


    /// <summary>
    /// Runs after every Update of the frame, so the camera uses the protagonist's position after
    /// this frame's movement. It acts only in camera mode 1, outside full screen, while
    /// followNellyWithCamera is set (Touched sets it), and only when the 2D position changed. The
    /// camera aims 4.2 times the size's y above the feet. Example: position (3, -2) and size y 0.5
    /// give the target (3, 0.1).
    /// </summary>
    public void LateUpdate()
    {
        if (!FullScreen && CameraControllerInUse == 1)
        {
            if (followNellyWithCamera)
            {
                if (cameraTransform == null)
                {
                    cameraTransform = Camera.main.transform;
                }
                if (cameraTransform != null)
                {
                    Vector3 eyePos = cameraTransform.position;
                    if (nellyMover != null)
                    {
                        currentNellyPos = nellyMover.GetPosition2D();
                        currentNellySize = nellyMover.GetSize();

                        if (theCamera != null && currentNellyPos != lastNellyPos)
                        {
                            if (currentNellySize != Vector3zero)
                            {
                                theCamera.MoveCameraManually(new Vector3(currentNellyPos.x, currentNellyPos.y + currentNellySize.y * 4.2f, eyePos.z), currentNellySize.y);
                            }
                            else
                            {
                                theCamera.MoveCameraManually(new Vector3(currentNellyPos.x, currentNellyPos.y, eyePos.z), 0f);
                            }
                            lastNellyPos = currentNellyPos;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Each frame this runs DoStart once, re-sorts walkbehinds when the protagonist's y has moved
    /// more than 0.001, applies the size controller's scale and advances a running music fade.
    /// </summary>
    public virtual void Update()
    {
        if (!StartDone)
        {
            StartDone = true;
            DoStart();
        }

        if((nellyTrans == null) && (nelly != null))
        {
            nellyTrans = nelly.GetComponent<Transform>();

        }

        if (nellyTrans)
        {
            if (walkCount > 0)
            {
                float nellyVector = nellyTrans.position.y;

                if (Math.Abs(nellyVector - lastYVectorOfNelly) > 0.001f)
                {
                    ResortWalkbehinds(nellyVector, false);
                }
            }

            if (UseSizeController2 && sc2Trans)
            {
                // Scale is 22 / z. Example: a controller z of 27.5 gives scale 0.8.
                float factor = 1 / (sc2Trans.position.z / 22);
                nellyTrans.localScale = new Vector3(factor, factor, 1);
            }

        }

        if (duckingInProgress && !disabledMusic)
        //duckingInProgress means that we want the behaviour but before it can act, it has to establish a base volume so that comes first
        {
            if (theBGMusic == null)
            {
                SetBGAudioSource();
            }
            // While the source is muted the fade is paused, because _tD does not advance.
            if (theBGMusic != null && !theBGMusic.mute)
            {
                
                // This branch fades from the unducked state, and on completion the state becomes
                // ducked. SmoothStep eases both ends of the fade, so at _tD 0.5 the volume is
                // exactly halfway.
                if (!duckingActive)
                {
                    // _tD rises by deltaTime / _timeToDuck, so it reaches 1 after _timeToDuck
                    // seconds. Example: a 1.5 s duck reaches full volume change and completes
                    // after 1.5 s.
                    float vol = Mathf.Lerp(_startVolume, _targetVolume, Mathf.SmoothStep(0f, 1f, _tD));
                    theBGMusic.volume = vol;

                    // If we have time up and are near the target volume then we can complete the process
                    if (_tD >= 1f)
                    {
                        // Once _tD has reached 1, SmoothStep yields 1 and the lerp returns the
                        // target exactly, so the fade completes on that frame.
                        if (Math.Abs(vol - _targetVolume) < 0.05f)
                        {
                            duckingInProgress = false;
                            duckingActive = true;
                        }
                    }
                    else
                    {
                        _tD += Time.deltaTime / _timeToDuck;
                    }
                    
                }
                else
                {
                    // This branch fades from the ducked state; on completion both flags are
                    // cleared.
                    float vol = Mathf.Lerp(_startVolume, _targetVolume, Mathf.SmoothStep(0f, 1f, _tD));
                    theBGMusic.volume = vol;

                    // If we have time up and are near the target volume then we can complete the process
                    if (_tD >= 1f)
                    {
                        if (Math.Abs(vol - _targetVolume) < 0.05f)
                        {
                            duckingInProgress = false;
                            duckingActive = false;
                        }
                    }
                    else
                    {
                        _tD += Time.deltaTime / _timeToDuck;
                    }

                }
            }
        }
    }

    /// <summary>
    /// Stops everything planned for the protagonist: empties the object, after-movement and general
    /// animation queues, halts her mover and the size controller, plays Idle, stops the camera,
    /// zeroes her planned position and size and notifies the GUI. Zeroing PositionCache and
    /// FinalSize makes the next path start from her live position and size.
    /// </summary>
    public void ClearPathToTakeAndAnimations()
    {
        if (TheBgEvents != null)
        {
            TheBgEvents.ResetObjectInAnimationQueue();
            TheBgEvents.ClearAfterMovementAnimationQueue();
            TheBgEvents.ClearGeneralAnimationQueue();

        }

        if (nellyMover == null)
        {
            nellyMover = theCalls.GetNellyMover();
        }

        // Idle is played only when she was moving, so an already suspended protagonist keeps her
        // current animation.
        if (!nellyMover.GetSuspended())
        {
            nellyMover.Suspend();
            
            StopSizeController();
            DoAnimationForObject("Idle", ProtagonistName);

            scaleFactorCache = 0;
        }

        if(UseSizeController2 && sc2Trans && nellyTrans && scMO)
        {
            scMO.Suspend();
        }
        
        if (!FullScreen)
        {
            if (theCamera == null)
            {
                theCamera = gameObject.GetComponent<CameraController>();
            }
            if (theCamera != null)
            {
                theCamera.StopMovement();
            }
        }
        // Entries are zeroed, not removed, so QueueCharacterMovement refills them from live values
        // on the next move.
        if (currentPositions.ContainsKey(ProtagonistName))
        {
            currentPositions[ProtagonistName] = Vector3zero;
        }
        if (currentSizes.ContainsKey(ProtagonistName))
        {
            currentSizes[ProtagonistName] = 0;
        }

        theGui.MovementFinished();

        PositionCache = Vector3zero;
        FinalSize = 0;
    }

    public void StopSizeController()
    {
        if (UseSizeController2 && sc2Trans && nellyTrans && scMO)
        {
            scMO.Suspend();
        }
    }

    /// <summary>
    /// A lighter clear that keeps the after-movement queue and plays no Idle animation. The planned
    /// position and size are zeroed only when the mover was already suspended; when she was moving
    /// they are kept, while PositionCache and FinalSize are zeroed in both cases.
    /// </summary>
    public void ClearPathToTakeButNotOtherAnims()
    {
        if (TheBgEvents != null)
        {
            TheBgEvents.ResetObjectInAnimationQueue();
            TheBgEvents.ClearGeneralAnimationQueue();

        }

        if (!nellyMover.GetSuspended())
        {
            nellyMover.Suspend();
            
            scaleFactorCache = 0;
        }
        else
        {
            if (currentPositions.ContainsKey(ProtagonistName))
            {
                currentPositions[ProtagonistName] = Vector3zero;
            }
            if (currentSizes.ContainsKey(ProtagonistName))
            {
                currentSizes[ProtagonistName] = 0;
            }
        }

        if (UseSizeController2 && sc2Trans && nellyTrans && scMO)
        {
            scMO.Suspend();
        }

        if (!FullScreen)
        {
            if (theCamera == null)
            {
                theCamera = gameObject.GetComponent<CameraController>();
            }
            if (theCamera != null)
            {
                theCamera.StopMovement();
            }
        }
        theGui.MovementFinished();

        PositionCache = Vector3zero;
        FinalSize = 0;
    }

    /// <summary>
    /// Click handler. Following is turned on before the readiness check. A left click on an object
    /// tagged BackgroundTag walks there, clears the active inventory item and restores the regular
    /// cursor. Any other hit walks there only when the event name is Background, which is how
    /// ClickInDirection's synthetic events, which have no collider, get through. A right click only
    /// turns the protagonist toward the point.
    /// </summary>
    public override void Touched(RaycastHit hit, PositionAndNameEventArgs posAName)
    {
        followNellyWithCamera = true;
        if (AreWalkwaysReady() && ShowNelly)
        {
            if (posAName.RightClick == false)
            {
                if (hit.collider && (hit.collider.gameObject.CompareTag(BackgroundTag)))
                {
                    MoveFromPositionToGoal(hit.point.x, hit.point.y, false, false, false, false, 0f, false, nelly, false, Vector3zero, null, posAName.ContinuousCoordinates);
                    
                    if (theAppInfos != null)
                    {
                        theAppInfos.SetActiveInventory(string.Empty);
                    }

                    if (theGui != null)
                    {
                        theGui.ChangeToRegularCursor();
                    }
                }
                else
                {
                    if (posAName.Name.Equals(BackgroundString))
                    {
                        MoveFromPositionToGoal(hit.point.x, hit.point.y, false, false, false, false, 0f, false, nelly, false, Vector3zero, null, posAName.ContinuousCoordinates);
                    }
                }
            }
            else
            {
                NellyLookingDirection(
                        new Vector3(
                            hit.point.x,
                            hit.point.y,
                            21f
                        )
                    );
            }
        }
    }

    /// <summary>
    /// Convenience overloads for the protagonist; the overload taking startCoordinates marks them
    /// as given.
    /// </summary>
    public void MoveFromPositionToGoal(float hitPointX, float hitPointY, bool dontClearPath, bool queueAfterOtherAnimations, bool doHinting)
    {
        MoveFromPositionToGoal(hitPointX, hitPointY, dontClearPath, queueAfterOtherAnimations, doHinting, false, 0f, false, nelly, false, Vector3zero, null, false);
    }

    public void MoveFromPositionToGoal(float hitPointX, float hitPointY, bool dontClearPath, bool queueAfterOtherAnimations, bool doHinting, Vector3 startCoordinates)
    {
        MoveFromPositionToGoal(hitPointX, hitPointY, dontClearPath, queueAfterOtherAnimations, doHinting, false, 0f, false, nelly, true, startCoordinates, null, false);
    }

    /// <summary>
    /// NPC overloads: the protagonist's path is never cleared (dontClearPath is true), and steps go
    /// to the general queue or to theQueue when one is given.
    /// </summary>
    public void MoveNPCFromPositionToGoal(float hitPointX, float hitPointY, GameObject theCharacter)
    {
        MoveFromPositionToGoal(hitPointX, hitPointY, true, false, false, false, 0f, true, theCharacter, false, Vector3zero, null, false);
    }

    public void MoveNPCFromPositionToGoal(float hitPointX, float hitPointY, GameObject theCharacter, Vector3 startCoordinates)
    {
        MoveFromPositionToGoal(hitPointX, hitPointY, true, false, false, false, 0f, true, theCharacter, true, startCoordinates, null, false);
    }

    public void MoveNPCFromPositionToGoal(float hitPointX, float hitPointY, GameObject theCharacter, GeneralGameQueue theQueue)
    {
        MoveFromPositionToGoal(hitPointX, hitPointY, true, false, false, false, 0f, true, theCharacter, false, Vector3zero, theQueue, false);
    }

    public void MoveNPCFromPositionToGoal(float hitPointX, float hitPointY, GameObject theCharacter, Vector3 startCoordinates, GeneralGameQueue theQueue)
    {
        MoveFromPositionToGoal(hitPointX, hitPointY, true, false, false, false, 0f, true, theCharacter, true, startCoordinates, theQueue, false);
    }

    /// <summary>
    /// Axis-aligned test against the indexed bounds; an unknown name gives false, and an empty
    /// index is rebuilt first. A non-exact test widens each half-extent by a tenth of itself,
    /// capped at 0.2. Example: width 3 gives a half-width of 1.5 plus 0.15; width 10 gives 5 plus
    /// 0.2.
    /// </summary>
    public bool PositionIsOnWalkway(Vector2 pos, string walkwayName, bool exact)
    {

        if (walkwaynameToBounds.Count < 1)
        {
            IndexWalkways();
        }

        if (walkwaynameToBounds.ContainsKey(walkwayName))
        {

            Bounds wwBounds = walkwaynameToBounds[walkwayName];

            float wwXarea = wwBounds.size.x / 2;
            float wwYarea = wwBounds.size.y / 2;

            if (!exact)
            {
                float factor10pc = wwXarea / 10f;
                if (factor10pc > 0.2f)
                {
                    factor10pc = 0.2f;
                }

                float factor10pcYs = wwYarea / 10f;
                if (factor10pcYs > 0.2f)
                {
                    factor10pcYs = 0.2f;
                }

                wwXarea += factor10pc;
                wwYarea += factor10pcYs;
            }
        

            if (pos.x >= (wwBounds.center.x - wwXarea) && pos.x <= (wwBounds.center.x + wwXarea))
            {
                if (pos.y >= (wwBounds.center.y - wwYarea) && pos.y <= (wwBounds.center.y + wwYarea))
                {
                    return true;
                }
            }
            return false;
        }
        return false;
    }


    /* 
     * legacy method for characters that use MoveNPCFromPositionToGoal
    */
    public void MoveFromPositionToGoal(float hitPointX, float hitPointY, bool dontClearPath, bool queueAfterOtherAnimations, bool doHinting,
                                       bool exact, float exactSize, bool npc, GameObject theCharacter, bool startCoordinatesGiven, Vector3 startCoordinates, GeneralGameQueue theQueue = null, bool continuous = false)
    {
        if (loadedLevel == 0)
        {
            loadedLevel = PersistentScript.GetLoadedLevel();
        }
        // In level 1 the protagonist does not move while her sprite's name contains "rans".
        if (!npc && theCharacter != null && loadedLevel == 1)
        {
            SpriteRenderer sr = theCharacter.GetComponent<SpriteRenderer>();
            if (sr)
            {
                Sprite sp = sr.sprite;
                if (sp)
                {
                    if (sr.sprite.name.Contains("rans"))
                    {
                        return;
                    }
                }
            }
        }

        MoveObject mo = null;

        if (npc)
        {
            mo = theCharacter.GetComponent<MoveObject>();

        }
        else
        {
            if (nellyMover == null)
            {
                nellyMover = GetNellyMover();
            }
            if (nellyMover != null)
            {
                mo = nellyMover;
            }
        }

        if (mo == null)
        {
            return;
        }

        float currentPositionX;
        float currentPositionY;

        // Start position: the explicit startCoordinates unless absent or zero; otherwise
        // PositionCache when a protagonist move is chained after other animations, so consecutive
        // queued moves start where the previous one will end; otherwise the live position.
        if (!startCoordinatesGiven || startCoordinates == Vector3zero)
        {
            if ((!npc && dontClearPath && queueAfterOtherAnimations && PositionCache != Vector3zero))
            {
                currentPositionX = PositionCache.x;
                currentPositionY = PositionCache.y;
            }
            else
            {
                currentPositionX = mo.GetPosition().x;
                currentPositionY = mo.GetPosition().y;
            }
        }
        else
        {
            currentPositionX = startCoordinates.x;
            currentPositionY = startCoordinates.y;
        }

        hint = AnimationPicker.AnimDirection.None;

        // Hinting stops 1.8 units short of the target on the approach side and sets a facing. The
        // shift is skipped when it would leave the goal within 0.6 of the start. Example: standing
        // at x 2, a target at 6 becomes 4.2, while a target at 4 would become 2.2, only 0.2 away,
        // so it stays at 4.
        if (doHinting)
        {
            //hinting
            if (currentPositionX < hitPointX)
            {
                hint = AnimationPicker.AnimDirection.RightDownward;
                if (Math.Abs(hitPointX - 1.8f - currentPositionX) > 0.6f)
                {
                    hitPointX -= 1.8f;
                }
            }
            else if (currentPositionX > hitPointX)
            {
                hint = AnimationPicker.AnimDirection.LeftDownward;
                if (Math.Abs(hitPointX + 1.8f - currentPositionX) > 0.6f)
                {
                    hitPointX += 1.8f;
                }
            }
        }

        // The clear must come before the start walkway is resolved and steps are queued, because
        // it resets the planned positions those steps build on.
        if (!dontClearPath)
        {
            ClearPathToTakeAndAnimations();
        }

        // Start walkway: the one recorded at the end of the previous path if the start lies on it
        // within tolerance, otherwise the walkway nearest to the start.
        GameObject currentWalkwayLocalCoordinates = null;
        
        if(!npc)
        {
            if (finalWalkways.ContainsKey(ProtagonistName))
            {
                currentWalkwayLocalCoordinates = finalWalkways[ProtagonistName];
            }
        }
        else if(finalWalkways.ContainsKey(theCharacter.name))
        {
            currentWalkwayLocalCoordinates = finalWalkways[theCharacter.name];
        }

        if (currentWalkwayLocalCoordinates != null)
        {
            if (!PositionIsOnWalkway(
                    new Vector2(currentPositionX, currentPositionY),
                    currentWalkwayLocalCoordinates.name,
                    false
                    ))
            {
                PathFragment pf = ClosestWalkwayToXPosition(currentPositionX, currentPositionY, false);
                currentWalkwayLocalCoordinates = pf.GoalWalkWay;
            }
        }
        else
        {
            PathFragment pf = ClosestWalkwayToXPosition(currentPositionX, currentPositionY, false);
            currentWalkwayLocalCoordinates = pf.GoalWalkWay;
        }
        List<PathFragment> pathGoal = FindPathToGoalFragment(new Vector2(hitPointX, hitPointY), new Vector2(currentPositionX, currentPositionY), currentWalkwayLocalCoordinates, npc, theCharacter);

        int noOfSteps = 0;
        if (pathGoal != null)
        {
            noOfSteps = pathGoal.Count;
        }

        // When the move is not chained, the protagonist's planned position and size are zeroed so
        // the first step reads them live.
        if (noOfSteps > 0)
        {
            if (!queueAfterOtherAnimations)
            {
                if (currentPositions.ContainsKey(ProtagonistName))
                {
                    currentPositions[ProtagonistName] = Vector3zero;
                }
                if (currentSizes.ContainsKey(ProtagonistName))
                {
                    currentSizes[ProtagonistName] = 0;
                }
            }

            List<AnimationStep> animQueue = new List<AnimationStep>();
            for (int i = 0; i < noOfSteps; i++)
            {
                PathFragment thePathFrag = pathGoal[i];
                if (thePathFrag != null)
                {
                    // With exact set, the last fragment is replaced by one ending at the raw
                    // target, not clamped to walkway bounds; it is flagged as starting the path
                    // when it is the only fragment.
                    if (!exact || i < (noOfSteps - 1))
                    {
                        if (!npc)
                        {
                            animQueue.AddRange(QueueNellyMovement(thePathFrag, queueAfterOtherAnimations));
                        }
                        else
                        {
                            animQueue.AddRange(QueueCharacterMovement(thePathFrag, theCharacter));
                        }
                    }
                    else if (i == (noOfSteps - 1))
                    {
                        PathFragment finalPathFrag = new PathFragment(new Vector3(hitPointX, hitPointY, mo.GetPosition().z), currentWalkwayLocalCoordinates, noOfSteps == 1, true);


                        
                            // An exactSize below 0.01 means no forced size, so the walkway's scale
                            // range decides.
                            if (npc)
                            {
                                if (!exact || System.Math.Abs(exactSize) < 0.01f)
                                {
                                    animQueue.AddRange(QueueCharacterMovement(finalPathFrag, theCharacter));
                                }
                                else
                                {
                                    animQueue.AddRange(QueueCharacterMovement(finalPathFrag, theCharacter, true, exactSize));
                                }

                            }
                            else
                            {
                                if (System.Math.Abs(exactSize) < 0.01f)
                                { 
                                    animQueue.AddRange(QueueNellyMovement(finalPathFrag, queueAfterOtherAnimations, exact));
                                }
                                else
                                { 
                                    animQueue.AddRange(QueueNellyMovement(finalPathFrag, queueAfterOtherAnimations, exact, exactSize));
                                }
                            }

                    }
                }
            }
            // Postprocessing rewrites the start and end flags over the whole list and adds camera
            // timing.
            animQueue = PostprocessMovementQueue(animQueue);

            int noOfMovementSteps = animQueue.Count;

            for (int i = 0; i < noOfMovementSteps; i++)
            {
                AnimationStep iStep = animQueue[i];
                if (iStep != null)
                {
                    // Destination: the given queue if any; otherwise the general queue, or the
                    // after-movement queue for chained moves.
                    if (theQueue == null)
                    {
                        if (!queueAfterOtherAnimations)
                        {
                            TheBgEvents.AddToGeneralAnimationQueue(iStep);
                        }
                        else
                        {
                            TheBgEvents.AddToAfterMovementAnimationQueue(iStep);
                        }
                    }
                    else
                    {
                        theQueue.AddToQueue(iStep);
                    }
                }
            }

        }
        else if (hint != AnimationPicker.AnimDirection.None)
        {
            nellyAnimations.ChangeAnimationDirection(hint);
        }
    }

    /// <summary>
    /// Sizes at or below 0.01 are ignored. With the size controller, its target z becomes 22 /
    /// size. Example: 0.8 gives z 27.5, which Update turns back into scale 0.8.
    /// </summary>
    public void SetNellySize(float size)
    {
        if (size > 0.01f)
        {
            FinalSize = size;
            currentSizes[ProtagonistName] = size;
            
            if (UseSizeController2 && scMO != null)
            {
                Vector3 c = scMO.GetPosition();
                scMO.SetTargetPosition(new Vector3(
                    c.x, c.y
                    , (22f / size)
                )
                , 0.01f);
                scMO.Unsuspend();
            }
        }
    }

    /// <summary>
    /// Inserts or replaces the entry; a null walkway or an empty name leaves the record unchanged.
    /// </summary>
    public void NoteInFinalWalkways(string theName, GameObject theWalkway)
    {
        if(theWalkway != null && !string.IsNullOrEmpty(theName))
        {
            if(finalWalkways.ContainsKey(theName))
            {
                finalWalkways[theName] = theWalkway;
            }
            else
            {
                finalWalkways.Add(theName, theWalkway);
            }
        }
    }

    /// <summary>
    /// Removing the protagonist's entries makes the next path choose her start walkway, position
    /// and size afresh.
    /// </summary>
    public void ResetNellysWalkway()
    {
        if(finalWalkways.ContainsKey(ProtagonistName))
        {
            finalWalkways.Remove(ProtagonistName);
        }
        if (currentPositions.ContainsKey(ProtagonistName))
        {
            currentPositions.Remove(ProtagonistName);
        }
        if (currentSizes.ContainsKey(ProtagonistName))
        {
            currentSizes.Remove(ProtagonistName);
        }
    }

    /// <summary>
    /// Builds the fragments of one path. It snaps the target onto the nearest walkway, with polygon
    /// correction, and records that walkway for the character. When the start and goal walkways
    /// differ it asks the WalkingPath for connecting fragments, then appends the leg to the snapped
    /// end. If nothing else results, it falls back to a zero-length fragment at the character's own
    /// position. Returns null until the walkways are ready.
    /// </summary>
    public List<PathFragment> FindPathToGoalFragment(Vector2 hitPoint, Vector2 characterPos, GameObject currentWalkwayLocal, bool npc, GameObject theCharacter)
    {
        if(!AreWalkwaysReady())
        {
            return null;
        }
        PathFragment closestPF = ClosestWalkwayToXPosition(hitPoint.x, hitPoint.y, true);

        if (!npc)
            {
                NoteInFinalWalkways(ProtagonistName, closestPF.GoalWalkWay);
            }
            else
            {
                NoteInFinalWalkways(theCharacter.name, closestPF.GoalWalkWay);
            }

        // 100 stands for no value: when the nearest-walkway search returned a zero vector, or a
        // coordinate above 99, the raw target is used for that coordinate.
        float localEndVectorY = 100f;
        float localEndVectorX = 100f;
        if (closestPF.GoalVector != Vector3zero)
        {
            localEndVectorX = closestPF.GoalVector.x;
            localEndVectorY = closestPF.GoalVector.y;
        }
        
        if(localEndVectorX > 99f)
        {
            localEndVectorX = hitPoint.x;
        }

        if (localEndVectorY > 99f)
        {
            localEndVectorY = hitPoint.y;
        }

        Vector3 localEndVector = new Vector3(localEndVectorX, localEndVectorY, 21.99f);

        GameObject goalWWLocal = closestPF.GoalWalkWay;
        List<PathFragment> finalPathFragWalksOnly = new List<PathFragment>();
        // Connecting fragments are kept only when the first has a walkway and a non-zero goal.
        if (currentWalkwayLocal != null && goalWWLocal != null && currentWalkwayLocal != goalWWLocal)
        {
            /* the ww are different and one has to sneak into the other */
            if (AreWalkwaysReady())
            { 
                List<PathFragment> theWalkways = theRelevantWays.GetPathForWalkwaysStartAndEnd(currentWalkwayLocal, goalWWLocal, polygonWalkways, new Vector3(characterPos.x, characterPos.y, 21.99f), localEndVector);

                if (theWalkways != null && theWalkways.Count >= 1)
                {
                    if (theWalkways[0].GoalWalkWay != null && theWalkways[0].GoalVector != Vector3zero)
                    { 
                        finalPathFragWalksOnly.AddRange(theWalkways);
                    }
                }
            }
        }

        //if not on goal ww, move to goal
        if (Math.Abs(localEndVector.x - characterPos.x) > 0.01f || Math.Abs(localEndVector.y - characterPos.y) > 0.01f)
        {
            // The final leg is added only when the end is more than 0.01 from the start on some
            // axis; its first flag is set only when no connecting fragments precede it.
            if (finalPathFragWalksOnly.Count > 0)
            {
                finalPathFragWalksOnly.Add(new PathFragment(localEndVector, goalWWLocal, false, true));
            }
            else
            {
                finalPathFragWalksOnly.Add(new PathFragment(localEndVector, goalWWLocal, true, true));
            }
        }
        if (currentWalkwayLocal != null && finalPathFragWalksOnly.Count == 0)
        {
            /* hit point is also on current walkway
            * add current coordinates as trivial path Fragment (close to null movement)
            */

            finalPathFragWalksOnly.Add(new PathFragment(new Vector3(characterPos.x, characterPos.y, 21.99f), currentWalkwayLocal, true, true));
        }
        //if point along the way is already on the goal fragment, don't move to it
        if (finalPathFragWalksOnly.Count > 1)
        {
            // Index 1 is the fragment after the first connection; the check uses the exact bounds,
            // without tolerance.
            PathFragment lastFragment = finalPathFragWalksOnly[1];
            if (lastFragment != null)
            {
                if (PositionIsOnWalkway(characterPos, lastFragment.GoalWalkWay.name, true))
                {
                    finalPathFragWalksOnly.RemoveAt(0);
                }
            }
        }
        if (finalPathFragWalksOnly.Count > 0)
        {
            // The first remaining fragment is always flagged as the start, which
            // QueueCharacterMovement uses to insert turning steps.
            finalPathFragWalksOnly[0].StartFragment = true;
        }

        return finalPathFragWalksOnly;

    }

    /// <summary>
    /// Every overload ends in one call that chains the move after queued animations (dontClearPath
    /// and queueAfterOtherAnimations are true), so the move starts from PositionCache; a zero start
    /// means the usual start selection.
    /// </summary>
    public void MoveNellyToSpecificPosition(Vector3 pos)
    {
        MoveNellyToSpecificPosition(pos, 0f, false);
    }

    public void MoveNellyToSpecificPosition(Vector3 pos, Vector3 start)
    {
        MoveNellyToSpecificPosition(pos, 0f, false, start);
    }

    public void MoveNellyToSpecificPosition(Vector3 pos, bool exact)
    {
        MoveNellyToSpecificPosition(pos, 0f, exact);
    }

    public void MoveNellyToSpecificPosition(Vector3 pos, float exactSize, bool exact)
    {
        MoveNellyToSpecificPosition(pos, exactSize, exact, Vector3zero);
    }

    public void MoveNellyToSpecificPosition(Vector3 pos, float exactSize, bool exact, Vector3 start)
    {
        // Set around the call so QueueCharacterMovement keeps this exact y; it is cleared
        // afterwards, so only steps queued within this call are affected.
        importantPositionToGetTo = new Vector3(pos.x, pos.y, nellyMover.GetPosition().z);

        if (start == Vector3zero)
        { 
            MoveFromPositionToGoal(pos.x, pos.y, true, true, false, exact, exactSize, false, nelly, false, Vector3zero);
        }
        else
        { 
            MoveFromPositionToGoal(pos.x, pos.y, true, true, false, exact, exactSize, false, nelly, true, start);
        }
        importantPositionToGetTo = Vector3zero;

    }

    /// <summary>
    /// Protagonist overloads: each one passes the spawned protagonist to QueueCharacterMovement,
    /// with defaults for the omitted flags.
    /// </summary>
    private List<AnimationStep> QueueNellyMovement(PathFragment goal)
    {
        return QueueNellyMovement(goal, false, false, 0f);
    }

    private List<AnimationStep> QueueNellyMovement(PathFragment goal, bool queueAfterOtherAnimations)
    {
        return QueueNellyMovement(goal, queueAfterOtherAnimations, false, 0f);
    }

    private List<AnimationStep> QueueNellyMovement(PathFragment goal, bool queueAfterOtherAnimations, bool exact)
    {
        return QueueNellyMovement(goal, queueAfterOtherAnimations, exact, 0f);
    }

    private List<AnimationStep> QueueNellyMovement(PathFragment goal, bool queueAfterOtherAnimations, bool exact, float newSize)
    {
        return QueueCharacterMovement(goal, queueAfterOtherAnimations, exact, newSize, nelly);
    }

    /// <summary>
    /// NPC overloads always pass queueAfterOtherAnimations as true; the overload taking a size also
    /// forces exact.
    /// </summary>
    private List<AnimationStep> QueueCharacterMovement(PathFragment goal, GameObject character)
    {
        return QueueCharacterMovement(
            goal
            , true
            , false
            , 0
            , character

        );
    }

    private List<AnimationStep> QueueCharacterMovement(PathFragment goal, GameObject character, bool exact, float newSize)
    {
        return QueueCharacterMovement(
            goal
            , true
            , true
            , newSize
            , character

        );
    }

    /// <summary>
    /// For three level numbers, returns a preferred facing when the protagonist's planned position,
    /// or her live one if none is planned, falls inside hard-coded rectangles; everywhere else it
    /// returns None. The result is passed to the facing computation as a preference.
    /// </summary>
    private AnimationPicker.AnimDirection GetPredominantDirectionForCurrentScene()
    {
        AnimationPicker.AnimDirection retval = AnimationPicker.AnimDirection.None;
        if (loadedLevel == 12 || loadedLevel == 2 || loadedLevel == 9)
        {
            float currentPositionY = 0;
            float currentPositionX = 0;
            if (currentPositions.ContainsKey(ProtagonistName) && currentPositions[ProtagonistName] != Vector3zero)
            {
                Vector3 currentPos = currentPositions[ProtagonistName];
                currentPositionY = currentPos.y;
                currentPositionX = currentPos.x;
            }
            else
            {
                currentPositionY = nellyMover.GetPosition().y;
                currentPositionX = nellyMover.GetPosition().x;
            }
            if (loadedLevel == 12)
            {
                if (currentPositionY > 0.01f && currentPositionX < 9.06f)
                {
                    retval = AnimationPicker.AnimDirection.RightUpward;
                }
            }
            else if (loadedLevel == 2)
            {
                if ((currentPositionX > 13.36f && currentPositionX < 15 && currentPositionY > -2.82f && currentPositionY < -1.69f))
                {
                    retval = AnimationPicker.AnimDirection.Upward;
                }
                else if (currentPositionX > -6.7f && currentPositionX < -6f && currentPositionY > 0.8f && currentPositionY < 2.1f)
                {
                    retval = AnimationPicker.AnimDirection.Upward;

                }
                else if (currentPositionX > -13.9f && currentPositionX < -13f && currentPositionY > 1f && currentPositionY < 1.78f)
                {
                    retval = AnimationPicker.AnimDirection.Upward;

                }
            }
            else if (loadedLevel == 9)
            {
                if (currentPositionX > 5.65f && currentPositionX < 7f && currentPositionY > -2.98f && currentPositionY < -1.99f)
                {
                    retval = AnimationPicker.AnimDirection.Upward;
                }
            }
        }
        return retval;
    }


    /// <summary>
    /// Turns one path fragment into animation steps. It takes the start position and size from the
    /// planned dictionaries or live values and derives a size factor from the goal walkway's scale
    /// range. It then adjusts the goal y, chooses a facing, may insert turning steps at the start
    /// of the protagonist's path, computes the walking time and sets the position, size and camera
    /// targets. Finally it records the goal and size as the character's new planned values.
    /// </summary>
    private List<AnimationStep> QueueCharacterMovement(PathFragment goal, bool queueAfterOtherAnimations, bool exact, float newSize, GameObject character)
    {
        List<AnimationStep> animationSteps = new List<AnimationStep>();

        // A fragment with neither a goal nor a walkway gives no steps.
        if (goal.GoalVector == Vector3zero && goal.GoalWalkWay == null)
        {
            return animationSteps;
        }

        //animations
        if (theAppInfos == null)
        {
            if (persist == null)
            {

                persist = GameObject.FindGameObjectWithTag("PersistentTag");
            }
            if (persist != null)
            {
                theAppInfos = persist.GetComponent<PersistentScript>();
            }
        }
        if (TheBgEvents == null)
        {
            if (theAppInfos != null)
            {
                TheBgEvents = theAppInfos.gameObject.GetComponent<BackgroundEventsClass>();
            }
        }
        bool isNelly = false;
        // The protagonist branch is chosen by tag, not by name.
        if (character.CompareTag(nellyTag))
        {
            isNelly = true;
        }

        Vector3 currentPosition = Vector3zero;

        float finalnewSize = 1f; //default value
        MoveObject mo;
        string characterName;
        if (isNelly)
        {
            characterName = ProtagonistName;
            if (moCache.ContainsKey(ProtagonistName))
            {
                mo = moCache[ProtagonistName];
            }
            else
            {
                mo = character.GetComponent<MoveObject>();
                if(mo)
                {
                    moCache.Add(ProtagonistName, mo);
                }
            }

            Vector3 currentPositionReal = Vector3zero;
            // Start position: the planned value if non-zero, else PositionCache, else the live
            // position. The result is stored so later fragments of this path start where this one
            // ends.
            if (!currentPositions.ContainsKey(ProtagonistName) || (currentPositions[ProtagonistName] == Vector3zero))
            {
                if (PositionCache != Vector3zero)
                {
                    currentPositionReal = PositionCache;
                }
                else if (mo != null)
                {
                    currentPositionReal = mo.GetPosition();
                }

                if (currentPositions.ContainsKey(ProtagonistName))
                {
                    currentPositions[ProtagonistName] = currentPositionReal;
                }
                else
                {
                    currentPositions.Add(ProtagonistName, currentPositionReal);
                }
            }
            else
            {
                currentPositionReal = currentPositions[ProtagonistName];
            }
            currentPosition = currentPositionReal;
            float sizeReal = 1f;
            // Start size, in the same way: the planned value above 0.01, else FinalSize, else the
            // mover's size y, stored like the position.
            if (!currentSizes.ContainsKey(ProtagonistName) || Math.Abs(currentSizes[ProtagonistName]) <= 0.01f)
            {
                /* if FinalSize is greater than 0.01f, FinalSize is the size Nelly will end up in since
                 * it has already been set
                 */
                if (FinalSize > 0.01f)
                {
                    sizeReal = FinalSize;
                }
                else if (mo != null)
                {
                    sizeReal = mo.GetSize().y;
                }

                if (currentSizes.ContainsKey(ProtagonistName))
                {
                    currentSizes[ProtagonistName] = sizeReal;
                }
                else
                {
                    currentSizes.Add(ProtagonistName, sizeReal);
                }
            }
            else
            {
                sizeReal = currentSizes[ProtagonistName];
            }
            finalnewSize = sizeReal;
        }
        else
        {

            characterName = character.name;
            if (moCache.ContainsKey(characterName))
            {
                mo = moCache[characterName];
            }
            else
            {
                mo = character.GetComponent<MoveObject>();
                if(mo)
                {
                    moCache.Add(characterName, mo);
                }
            }

            Vector3 currentPositionReal = Vector3zero;
            // NPCs have no PositionCache: the start is their planned value if non-zero, otherwise
            // their live position.
            if (currentPositions.ContainsKey(characterName))
            {
                if (currentPositions[characterName] == Vector3zero && mo != null)
                {
                    currentPositionReal = mo.GetPosition();
                    currentPositions[characterName] = currentPositionReal;
                }
                else
                {
                    currentPositionReal = currentPositions[characterName];
                }
            }
            else
            {
                currentPositionReal = mo.GetPosition();
                currentPositions.Add(characterName, currentPositionReal);
            }
            currentPosition = currentPositionReal;
            float sizeReal = 1f;
            if (currentSizes.ContainsKey(characterName))
            {
                if (Math.Abs(currentSizes[characterName]) < 0.01f && mo != null)
                {
                    sizeReal = mo.GetSize().y;
                    currentSizes[characterName] = sizeReal;
                }
                else
                {
                    sizeReal = currentSizes[characterName];
                }
            }
            else
            {
                sizeReal = mo.GetSize().y;
                currentSizes.Add(characterName, sizeReal);
            }
            finalnewSize = sizeReal;
        }

        float goalY4Size = goal.GoalVector.y;

        float factor = 0f;
        // A newSize of 0.05 or more is used directly as the factor; below that, the walkway's
        // scale range or the cached factor decides.
        if (Math.Abs(newSize) < 0.05f)
        {
            if (goal.GoalVector != Vector3zero && goal.GoalWalkWay != null)
            {
                Walkways walkWays = goal.GoalWalkWay.GetComponent<Walkways>();
                if (walkWays != null)
                {

                    if (walkwaynameToBounds.ContainsKey(goal.GoalWalkWay.name))
                    {
                        float scaleFactorMinReal=0;
                        float scaleFactorMaxReal=0;
                        Bounds wwBounds = walkwaynameToBounds[goal.GoalWalkWay.name];

                        float wwHeight = wwBounds.size.y;

                        float wwYCoord = wwBounds.center.y;

                        scaleFactorMaxReal = walkWays.ScaleFactorMax;



                        scaleFactorMinReal = walkWays.ScaleFactorMin;

                        // The walkway's scale percentages map its y band linearly, with
                        // ScaleFactorMin at the top edge and ScaleFactorMax at the bottom. A goal
                        // beyond an edge takes that edge's value and, unless an exact position is
                        // being pursued, has its y clamped to the edge.
                        if (goal.GoalVector.y >= (wwYCoord + (wwHeight / 2)))
                        {

                            factor = scaleFactorMinReal / 100f;


                            if (importantPositionToGetTo == Vector3zero)
                            {
                                goalY4Size = wwYCoord + (wwHeight / 2);
                            }
                        }
                        else if (goal.GoalVector.y <= (wwYCoord - (wwHeight / 2)))
                        {
                            factor = scaleFactorMaxReal / 100f;


                            if (importantPositionToGetTo == Vector3zero)
                            {
                                goalY4Size = wwYCoord - (wwHeight / 2);
                            }
                        }
                        else
                        {
                            float yCoordMin;
                            float yCoordMax;

                            yCoordMin = wwYCoord - (wwHeight / 2);
                            yCoordMax = wwYCoord + (wwHeight / 2);
                            if (yCoordMin > yCoordMax)
                            {
                                float swap = yCoordMin;
                                yCoordMin = yCoordMax;
                                yCoordMax = swap;
                            }


                            goalY4Size = goal.GoalVector.y;


                            // Example: centre y 0 and height 4 give the band -2 to 2. With min 40
                            // and max 100, a goal at y 1 lies 1 below the top, a quarter of the
                            // height, so the factor is (40 + 0.25 × 60) / 100 = 0.55.
                            float factorDistanceCoord = yCoordMax - goal.GoalVector.y;
                            factorDistanceCoord = factorDistanceCoord / wwHeight;

                            float scaleFactorRange = scaleFactorMaxReal - scaleFactorMinReal;

                            float scaleFactorReal = factorDistanceCoord * scaleFactorRange;

                            factor = (scaleFactorMinReal + scaleFactorReal) / 100f;

                        }
                    }
                
                }
                else if(System.Math.Abs(scaleFactorCache) > 0.01f)
                {
                    factor = scaleFactorCache;
                }
            }
            else if (System.Math.Abs(scaleFactorCache) > 0.01f)
            {
                factor = scaleFactorCache;
            }
        }
        else
        {
            factor = newSize;
        }

        // The goal y is lowered by a fifth of the factor; for example, factor 0.55 lowers it by
        // 0.11. This is skipped in level 11 and for exact positions, and it reaches the real goal
        // only when exact is false.
        if (importantPositionToGetTo == Vector3zero && loadedLevel != 11)
        {
            goalY4Size = goalY4Size - (factor / 5.0f);
        }
        Vector3 realGoal = goal.GoalVector;
        if (!exact)
        {
            realGoal.y = goalY4Size;
        }

        // Distances use the adjusted y but the unadjusted x.
        float dvX = Math.Abs(goal.GoalVector.x - currentPosition.x);
        float dvY = Math.Abs(realGoal.y - currentPosition.y);

        AnimationPicker.AnimDirection tempForDir = GetPredominantDirectionForCurrentScene();

        AnimationPicker.AnimDirection lookingDirection;

        // Facing is computed from the planned start, or from the live position when no start is
        // planned.
        if (currentPosition != Vector3zero)
        {
            lookingDirection = theCalls.LookingDirectionOfObjectWithVectorForVector(realGoal, currentPosition, character, tempForDir, true);
        }
        else
        {
            lookingDirection = theCalls.LookingDirectionOfObjectWithVectorForVector(realGoal, mo.GetPosition(), character, tempForDir, true);
        }

        AnimationStep directionStep = new AnimationStep(character);
        if (lookingDirection != AnimationPicker.AnimDirection.None)
        {

            directionStep.SetAnimationDirection(lookingDirection);
        }

        // At the start of the protagonist's path a change of facing gets its own step first;
        // without an AnimationPicker the fragment yields no steps at all. DirectionToInt indices
        // are compared on a ring of eight, so differences of 5 to 7 wrap to 3 to 1.
        if (goal.StartFragment && isNelly)
        {
            if (TheBgEvents != null)
            {
                AnimationPicker ap=null;
                if(apCache.ContainsKey(characterName))
                {
                    ap = apCache[characterName];
                }
                else
                {
                    ap = character.GetComponent<AnimationPicker>();
                    if (ap)
                    {
                        apCache.Add(characterName, ap);
                    }
                }
                if (ap == null)
                {
                    return animationSteps;
                }
                else
                {
                    AnimationPicker.AnimState ourState = ap.GetActiveState();
                    AnimationPicker.AnimDirection ourDir = ap.GetActiveDirection();
                    if (ap != null && lookingDirection != ourDir)
                    {
                        // Idle, static or talking: she is halted and turned first, with a pause of
                        // 0.1 s plus 0.08 s per step of turn. Example: indices 1 and 7 differ by
                        // 6, which wraps to 2, giving 0.26 s. If there is no distance to cover,
                        // only the turn is queued.
                        if (ourState == AnimationPicker.AnimState.Idle || ourState == AnimationPicker.AnimState.Static || ourState == AnimationPicker.AnimState.Talk)
                        {
                            if (nellyMover)
                            {
                                nellyMover.Suspend();
                            }
                            float takaroBitchPause = 0.07f;
                            int actualDir = ap.DirectionToInt(ourDir);
                            int targetDir = ap.DirectionToInt(lookingDirection);
                            int dirDiff = Math.Abs(actualDir - targetDir);
                            if (dirDiff >= 5)
                            {
                                dirDiff = 8 - dirDiff;
                            }
                            takaroBitchPause = dirDiff * 0.08f + 0.1f;
                            directionStep.SetTimeAfterStart(takaroBitchPause);
                            animationSteps.Add(directionStep);
                            if (dvX < 0.002f && dvY < 0.002f)
                            {

                                return animationSteps;
                            }
                            directionStep = new AnimationStep(character);
                        }
                        else if (ourState == AnimationPicker.AnimState.Walk || ourState == AnimationPicker.AnimState.StartWalk)
                        {
                            goal.StartFragment = false;

                            int actualDir = ap.DirectionToInt(ourDir);
                            int targetDir = ap.DirectionToInt(lookingDirection);
                            int dirDiff = Math.Abs(actualDir - targetDir);
                            if (dirDiff >= 5)
                            {
                                dirDiff = 8 - dirDiff;
                            }
                            if (dirDiff >= 3)
                            {
                                if (nellyMover)
                                {
                                    nellyMover.Suspend();
                                    currentPosition = nellyMover.GetPosition();
                                    if (currentPositions.ContainsKey(ProtagonistName))
                                    {
                                        currentPositions[ProtagonistName] = currentPosition;
                                    }
                                    else
                                    {
                                        currentPositions.Add(ProtagonistName, currentPosition);
                                    }
                                    finalnewSize = nellyMover.GetSize().y;
                                    if (currentSizes.ContainsKey(ProtagonistName))
                                    {
                                        currentSizes[ProtagonistName] = finalnewSize;
                                    }
                                    else
                                    {
                                        currentSizes.Add(ProtagonistName, finalnewSize);
                                    }

                                    lookingDirection = theCalls.LookingDirectionOfObjectWithVectorForVector(realGoal, currentPosition, character, tempForDir, true);
                                    targetDir = ap.DirectionToInt(lookingDirection);
                                    dvX = Math.Abs(goal.GoalVector.x - currentPosition.x);
                                    dvY = Math.Abs(realGoal.y - currentPosition.y);

                                }
                                directionStep.SetAnimationDirection(ourDir);
                                directionStep.SetAnimationState(AnimationPicker.AnimState.Idle);
                                directionStep.SetTimeAfterStart(0.1f);
                                animationSteps.Add(directionStep);

                                directionStep = new AnimationStep(character);
                                if (lookingDirection != AnimationPicker.AnimDirection.None)
                                {
                                    float takaroBitchPause = 0.1f;

                                    takaroBitchPause = dirDiff * 0.08f + 0.1f;
                                    directionStep.SetAnimationDirection(lookingDirection);
                                    directionStep.SetTimeAfterStart(takaroBitchPause);
                                    animationSteps.Add(directionStep);
                                }
                                if (dvX < 0.002f && dvY < 0.002f)
                                {

                                    return animationSteps;
                                }
                                directionStep = new AnimationStep(character);
                            }
                        }
                    }
                }
            }
        }

        // Movements under 0.002 on both axes add no walking step.
        if (dvX < 0.002f && dvY < 0.002f)
        {

            return animationSteps;
        }

        bool createNewFragment = true;

        // A fragment that is both first and last gets both flags set together.
        if (goal.StartFragment && goal.EndFragment)
        {
            createNewFragment = false;
        }
        // After the first fragment, start-walk states are mapped to their continuing walk states,
        // so start animations play once per path.
        AnimationPicker.AnimState movestate = theCalls.MovementStateForObjectAndGoal(character, realGoal);

        if (movestate != AnimationPicker.AnimState.Nothing)
        {
            if (!goal.StartFragment)
            {
                if (movestate == AnimationPicker.AnimState.StartWalk)
                {
                    directionStep.SetAnimationState(AnimationPicker.AnimState.Walk);
                }
                else if (movestate == AnimationPicker.AnimState.ModifiedStartWalk)
                {
                    directionStep.SetAnimationState(AnimationPicker.AnimState.ModifiedWalk);
                }
                else if (movestate == AnimationPicker.AnimState.SecondModifiedStartWalk)
                {
                    directionStep.SetAnimationState(AnimationPicker.AnimState.SecondModifiedWalk);
                }
                else
                {
                    directionStep.SetAnimationState(movestate);
                }
            }
            else
            {
                directionStep.SetAnimationState(movestate);
            }

        }

        // Speed defaults to 3.33 units per second when unset. The distance weights vertical
        // movement by 2.5 in the squares. Example: dx 3 and dy 2 give sqrt(9 + 10) ≈ 4.36, about
        // 1.31 s.
        float nellyWalkingSpeed = theAppInfos.UnitsPerSecond;
        if (Math.Abs(nellyWalkingSpeed) < 0.01f)
        {
            nellyWalkingSpeed = 3.33f;
        }

        float distance = 0.0f;

            distance = (float)Math.Sqrt(dvX * dvX + 2.5f * (dvY * dvY));

        float time = (distance + 0) / nellyWalkingSpeed;

        // A prefab whose name contains "small" takes four times as long. Otherwise the time is
        // divided by the mean of start size and target factor, then multiplied by the square root
        // of the larger-to-smaller ratio. Example: start 0.5 and factor 1 give 1.31 / 0.75 × √2 ≈
        // 2.47 s. Without a factor, the time is divided by the start size.
        if ((NellyPrefab.name.IndexOf("small", StringComparison.OrdinalIgnoreCase) >= 0))
        {
            time *= (float)4f;
        }
        else if (factor > 0.05f && finalnewSize > 0.05f)
        {
            float averageSize = (finalnewSize + factor) / 2f;
            time = time / averageSize;

            float sizeRatio = finalnewSize / factor;
            if (sizeRatio < 1f)
            {
                sizeRatio = 1f / sizeRatio;
            }
            if (sizeRatio > 1f)
            {
                sizeRatio = (float)Math.Sqrt(sizeRatio);
            }
            time *= sizeRatio;
        }
        else
        {
            time = time / finalnewSize;
        }

        directionStep.SetMoveObject(mo);
        Vector3 finalSize;
        if (!exact || Math.Abs(newSize) < 0.01f)
        {
            finalSize = new Vector3(factor, factor, 1);
        }
        else
        {
            finalSize = new Vector3(newSize, newSize, 1);
        }
        // With a usable factor, the factor is cached and the time is scaled by 12/18. For an NPC
        // the time is further divided by its walkingSpeed when that is above 0.1. The size change
        // is attached either as a size controller target of 22 / factor or as a timed size target.
        if (factor > 0.05f)
        {
            scaleFactorCache = factor;

            time = (time * 12f) / 18f;

            if(!isNelly)
            {
                ObjectInteractive oi = character.GetComponent<ObjectInteractive>();
                if(oi)
                {
                    float otherCorrection = oi.walkingSpeed;
                    if(Math.Abs(otherCorrection) > 0.1f)
                    { 
                        time /= otherCorrection;                    
                    }
                }
            }

            if (!exact || System.Math.Abs(newSize) < 0.01f)
            {
                finalSize = new Vector3(factor, factor, 1);
            }
            else
            {
                finalSize = new Vector3(newSize, newSize, 1);
            }
            if (isNelly && UseSizeController2 && sc2Trans && nellyTrans && scMO)
            {
                directionStep.SetTargetDistanceForSC(22f/factor, scMO);
            }
            else
            { 
                directionStep.SetTargetSize(finalSize, time);
            }
        }

        // NPCs keep their own z. For the protagonist the goal is remembered in PositionCache, and
        // outside camera modes 1, 4 and 5 and full screen the camera is sent 4.2 size units above
        // the goal over the walk time.
        if (!isNelly)
        {
            realGoal.z = mo.GetPosition().z;
        }
        else { 
            
            PositionCache = realGoal;

            if (!FullScreen && CameraControllerInUse != 4 && CameraControllerInUse != 1 && CameraControllerInUse != 5)
            {
                Vector3 cameraTarget = realGoal + new Vector3(0f, finalSize.y * 4.2f, 0f);
                directionStep.SetCameraController(theCamera);
                directionStep.SetPositionForCameraMovement(cameraTarget);
                directionStep.SetTimeForCameraMovement(time);
            }
        }

        directionStep.SetTargetPosition(realGoal, time);
        if (!createNewFragment)
        {
            directionStep.SetIsStartFragment();
            directionStep.SetIsEndFragment();
        }
        else
        {
            if (goal.StartFragment)
            {
                directionStep.SetIsStartFragment();
            }
            if (goal.EndFragment)
            {
                directionStep.SetIsEndFragment();
            }
        }

        // An intermediate leg lets its successor start 0.05 s before arrival, so walking does not
        // pause between fragments; the last leg waits 0.01 s past arrival.
        // PostprocessMovementQueue adds the 0.05 back when estimating times.
        if (!goal.EndFragment)
        {
            directionStep.SetTimeAfterStart(time - 0.05f);
        }
        else
        {
            directionStep.SetTimeAfterStart(time + 0.01f);
        }

        directionStep.SetSendMessage();
        animationSteps.Add(directionStep);
        // The goal and final size become the character's planned values. When the factor is 0 the
        // stored size is 0, so the next fragment reads the size live again.
        if (isNelly)
        {
            if (currentPositions.ContainsKey(ProtagonistName))
            {
                currentPositions[ProtagonistName] = realGoal;
            }
            else
            {
                currentPositions.Add(ProtagonistName, realGoal);
            }
        }
        else
        {
            if (currentPositions.ContainsKey(characterName))
            {
                currentPositions[characterName] = realGoal;
            }
            else
            {
                currentPositions.Add(characterName, realGoal);
            }
        }
        if (isNelly)
        {
            if (currentSizes.ContainsKey(ProtagonistName))
            {
                currentSizes[ProtagonistName] = finalSize.y;
            }
            else
            {
                currentSizes.Add(ProtagonistName, finalSize.y);
            }

        }
        else
        {
            if (currentSizes.ContainsKey(characterName))
            {
                currentSizes[characterName] = finalSize.y;
            }
            else
            {
                currentSizes.Add(characterName, finalSize.y);
            }
        }
        return animationSteps;
    }

    /// <summary>
    /// Vector2.Angle returns unsigned degrees from 0 to 180, so both helpers return values in that
    /// range.
    /// </summary>
    private float UnNormalizedAngle(Vector2 first, Vector2 second)
    {
        return Math.Abs(Vector2.Angle(first, second));
    }

    private float NormalizedAngle(Vector2 first, Vector2 second)
    {
        return Math.Abs(Vector2.Angle(first.normalized, second.normalized));
    }

    /// <summary>
    /// Gamepad movement. A zero direction, or no controller points, stops the protagonist and
    /// resets the selection. A direction within 50° of the last chosen one keeps the current walk.
    /// A new direction, or reaching the aim, makes it rate the controller points, restricted to the
    /// current point's connections when it has any, and walk to the best one through a synthetic
    /// click.
    /// </summary>
    public void ClickInDirection(Vector2 direction)
    {
        /*Interface calls it and takes care of whether controller points exist*/
        if (direction == Vector2.zero || controllerPoints == null || controllerPoints.Count == 0)
        {
            ClearPathToTakeAndAnimations();
            lastGamePadDir = Vector2.zero;
            lastGeneralGamePadDir = Vector2.zero;
            nextControllerPoint = outLeftField;
            nextControllerPointObject = null;
            aimForWithGamePad = Vector2.zero;
            return;
        }

        if(nellyMover == null)
        {
            nellyMover = GetNellyMover();
        }
        if (nellyMover == null)
        {
            return;
        }

        currentNellyPos = nellyMover.GetPosition2D();

        /*step 1*/
        float angleOfPreviousAndCurrentDirection = UnNormalizedAngle(lastGeneralGamePadDir, direction);
        /*we sometimes need to go in the same direction, but following very far away which is then new selection time (<50)*/
        bool stepIsSame = angleOfPreviousAndCurrentDirection < 50;

        /*we were at our aim (if we are less than 0.5/unit )*/
        bool gotToAim = Vector2.Distance(currentNellyPos, aimForWithGamePad) < 0.5f;
        if (gotToAim)
        {
            /*reset selection if we got to the aim this means that we could have started in this direction and followed
             * through so that the button we selected is not a valid aim for this direction*/
            nextControllerPoint = outLeftField;
            nextControllerPointObject = null;
            stepIsSame = false;

            /*step 2 use this IF statement thing here (not earlier). Otherwise we follow Nelly around when she continues walking*/
            lastGeneralGamePadDir = direction;

        }

        /*if we are doing the first move, we will need the same-steps-follow-no-new-decision algo*/
        if(lastGamePadDir == Vector2.zero)
        {
            lastGeneralGamePadDir = direction;
        }

        if (stepIsSame && !gotToAim)
        {
            /*we want to move in the same direction*/
            lastGamePadDir = direction;
            return;
        }

        GameObject[] allowedLinks = null;

        /*step 3 make region to search for next controller point in*/
        
        if (nextControllerPointObject != null)
        {
            ControllerPointScript cps = nextControllerPointObject.GetComponent<ControllerPointScript>();
            if (cps)
            {
                allowedLinks = cps.possibleConnections;
            }
        }
        else
        {
            allowedLinks = null;
        }
        
        /*so if we got a list of connections make a new list out of them*/
        List<Vector2> allowedPositions;
        if (allowedLinks == null || allowedLinks.Length == 0)
        {
            allowedPositions = new List<Vector2>(controllerPoints.Keys);
        }
        else
        {
            allowedPositions = new List<Vector2>();
            foreach (GameObject al in allowedLinks)
            {
                if (al != null)
                {
                    allowedPositions.Add(new Vector2(al.transform.position.x, al.transform.position.y));
                }

            }

        }


        /*step 4 rate all candidate positions*/
        Dictionary<Vector2, float> goodnessOfDistancesAndPoints = new Dictionary<Vector2, float>();


        foreach (Vector2 goal in allowedPositions)
        {
            if (Vector2.Distance(currentNellyPos, goal) >= 0.5f)
            {
                // Candidates must be at least 0.5 away and within 60° of the stick direction.
                float angle = UnNormalizedAngle(goal - currentNellyPos, direction);
                if (angle < 60f)
                {
                    goodnessOfDistancesAndPoints.Add(goal, DetermineGoodness(Vector2.Distance(currentNellyPos, goal), angle));
                }
            }
        }
       


        /*step 5 find best fit
         */
        Vector2 nextTargetPosition = Vector2.zero;
        GameObject nextTargetPositionObject = null;

        lastGamePadDir = direction; //if the aim is too close, try again next time
        float currentGoodness = 0f;
        // The goodness of the current selection, 0 when none is selected, is the bar to beat.
        if (nextControllerPoint != outLeftField)
        {
            currentGoodness = DetermineGoodness(Vector2.Distance(currentNellyPos, nextControllerPoint), UnNormalizedAngle(nextControllerPoint - currentNellyPos, direction));
        }
        float bestGoodness = 0f;
        Dictionary<Vector2, float>.KeyCollection couldForward_Backkeys = goodnessOfDistancesAndPoints.Keys;
        foreach (Vector2 i in couldForward_Backkeys)
        {
            float goodnessOfPoint = goodnessOfDistancesAndPoints[i];
            if (goodnessOfPoint > bestGoodness)
            {
                // A point replaces the selection only when it beats the current one by more than
                // 0.5, or when it scores under 0.5 and still beats it; among qualifying points the
                // highest wins. Example: with a current score of 3, a candidate at 3.4 is rejected
                // and one at 4 accepted.
                if ((goodnessOfPoint < 0.5f && currentGoodness < goodnessOfPoint) || goodnessOfPoint > currentGoodness + 0.5f)
                {
                    bestGoodness = goodnessOfPoint;
                    nextTargetPosition = i;
                    nextTargetPositionObject = controllerPoints[i];
                }
            }
        }
        
        // A zero position means no candidate qualified, and the selection stays as it was.
        if(nextTargetPosition == Vector2.zero)
        {
            /*nothing else to do than to end here*/
            return;
        }

        /*step 6 do move towards that position (call routine to move there)*/
        aimForWithGamePad = nextTargetPosition;
        nextControllerPoint = nextTargetPosition;
        nextControllerPointObject = nextTargetPositionObject;
        lastGeneralGamePadDir = direction;

        // The synthetic hit has no collider, so Touched takes the branch for the name Background;
        // the point uses z 21.99, the walkway plane.
        var pnae = new PositionAndNameEventArgs();
        pnae.Name = BackgroundString;
        //go to position
        pnae.ButtonPressed = true; //important to note that the button was pressed
        pnae.ContinuousCoordinates = true;
        RaycastHit hit = new RaycastHit();
        
            hit.point = new Vector3(aimForWithGamePad.x, aimForWithGamePad.y, 21.99f);
            Touched(hit, pnae);
    }

    /// <summary>
    /// Goodness is 1000 divided by distance times angle, with distances beyond 1 squared so that
    /// far points lose quickly; values at or below 0.01 are replaced by 0.01. Examples: distance 2
    /// at 10° gives 1000 / 40 = 25, distance 0.8 at 30° gives about 41.7, and straight ahead at
    /// distance 3 gives 1000 / 0.09 ≈ 11111.
    /// </summary>
    private float DetermineGoodness(float distance, float angle)
    {

        angle = Math.Abs(angle);

        if (distance > 1)
        {
            distance = distance * distance;
        }
        
        if (angle > 0.01f && distance > 0.01f)
        {
            return 1000 / (distance*angle);
        }
        else if(distance > 0.01f)
        {
            return 1000 / (distance * 0.01f);
        }
        else if (angle > 0.01f)
        {
            return 1000 / (0.01f * angle);
        }
        return 1000;
    }

    /// <summary>
    /// Moves the size controller at once to z 22 / size, changing size without a walk.
    /// </summary>
    public void ResetNellySize(float size)
    {
        if (UseSizeController2 && sc2Trans && nellyTrans && scMO)
        {

            Vector3 pos = sc2Trans.position;
            pos.z = 22 / size;
            sc2Trans.position = pos;
        }
    }

    /// <summary>
    /// Finishes a built step list. It flags only the first step as start and only the last as end,
    /// and drops null entries. It smooths one-step facing flickers on short middle steps and, in
    /// camera mode 0, assigns each step's camera speed or time.
    /// </summary>
    public List<AnimationStep> PostprocessMovementQueue(List<AnimationStep> input)
    {
        List<AnimationStep> final = new List<AnimationStep>();

        int stepCount = input.Count;
        for (int i = 0; i < stepCount; i++)
        {
            if (input[i] != null)
            {
                AnimationStep iStep = input[i];

                if (i == (stepCount - 1))
                {
                    iStep.isEndFragment = true;
                }
                else
                {
                    iStep.isEndFragment = false;
                }
                if (i == 0)
                {
                    iStep.isStartFragment = true;
                }
                else
                {
                    iStep.isStartFragment = false;
                }
                float timeFragment = iStep.TimeAfterStart + 0.05f; //0.05 is the necessary waiting for the 0-time for the directions on NPCs


                // Outside level 11, a middle step shorter than 0.5 s (with the 0.05 added back)
                // takes its neighbours' facing when both neighbours share one facing and the
                // step's own facing is one index away from it; a difference of 7 counts as 1.
                if (loadedLevel != 11 && timeFragment < 0.5f && i > 0 && i < (stepCount - 1))
                {
                    AnimationPicker.AnimDirection prev = input[i - 1].GetAnimDirection();
                    AnimationPicker.AnimDirection next = input[i + 1].GetAnimDirection();
                    AnimationPicker.AnimDirection act = iStep.GetAnimDirection();

                    int diff = Math.Abs((int)act - (int)prev);

                    if (diff == 7)
                    {
                        diff = 1;
                    }

                    if (prev == next && diff == 1)
                    {
                        iStep.SetAnimationDirection(prev);

                    }
                }



                if (CameraControllerInUse == 0)
                {
                    // From the third step on, the previous leg's speed is the distance between the
                    // targets of the two preceding steps divided by the preceding step's time.
                    // Between 0.5 and 2 units per second it becomes the camera speed; for example,
                    // 1.5 units over 0.95 + 0.05 s gives 1.5. Otherwise a camera time is estimated
                    // from the earlier leg's seconds per unit times this leg's length, kept when
                    // it lies between 0.8 and 3, or else replaced by the step time plus 0.7.
                    if (i >= 2 && i <= stepCount - 1 && stepCount >= 3)
                    {
                        AnimationStep prev1 = input[i - 2];
                        AnimationStep prev2 = input[i - 1];
                        float prev2TimeFragment = prev2.TimeAfterStart + 0.05f;
                        float prevDist = Vector3.Distance(prev2._target, prev1._target);

                        float distPerSec = prevDist / prev2TimeFragment;

                        if (distPerSec < 2f && distPerSec > 0.5f)
                        {
                            iStep.SetSpeedForCameraMovement(distPerSec);
                        }
                        else
                        {
                            float prevTimeFragment = prev1.TimeAfterStart + 0.05f;
                            float speed1 = prevTimeFragment / prevDist;

                            float prevDistPerSec = Vector3.Distance(iStep._target, prev2._target);

                            float recDist = prevDistPerSec * speed1;
                            if (recDist < 0)
                            {
                                recDist = 1f;
                            }
                            if (recDist < 0.8f || recDist > 3f)
                            {
                                iStep.SetTimeForCameraMovement(timeFragment + 0.7f);
                            }
                            else
                            {
                                iStep.SetTimeForCameraMovement(recDist);
                            }
                        }

                    }
                    else
                    {
                        // The first two steps, and every step of lists shorter than three, get the
                        // step time plus 1 s when the step is shorter than 1 s or last, and plus
                        // 0.7 s otherwise.
                        if (timeFragment < 1f || i == (stepCount - 1))
                        {
                            iStep.SetTimeForCameraMovement(timeFragment + 1f);
                        }
                        else
                        {
                            iStep.SetTimeForCameraMovement(timeFragment + 0.7f);
                        }
                    }

                }
                final.Add(iStep);
            }
        }

        return final;
    }

    //get one relevant walkway by using an x-position
    private PathFragment ClosestWalkwayToXPosition(float hitPointX, float hitPointY, bool finalVector = false)
    {
        List<GameObject> candidates = new List<GameObject>();

        float newPosX = 30f;
        float newPosY = 30f;

        GameObject currentWalkwayLocalCoordinates = null;
        Vector3 localEndVector = Vector3zero;

        string wwName;

        int wwcount = walkways.Count;
        for (int i = 0; i < wwcount; i++)
        {
            GameObject ww = walkways[i];

            if (ww != null && ww.activeSelf)
            {
                wwName = ww.name;
                if (walkwaynameToBounds.ContainsKey(wwName))
                {
                    Bounds wwBounds = walkwaynameToBounds[wwName];

                    float wwXarea = wwBounds.size.x / 2;

                    float wwXfarleft = wwBounds.center.x - wwXarea;
                    float wwXfarright = wwBounds.center.x + wwXarea;

                    if (hitPointX >= wwXfarleft && hitPointX <= wwXfarright)
                    {
                        //if hit X inside any of the walkways
                        candidates.Add(ww);


                    }
                }
            }
        }

        //if only one walkway contains the position use it
        if (candidates.Count == 1)
        {
            GameObject cand = candidates[0];
            currentWalkwayLocalCoordinates = cand;
            newPosX = hitPointX;
            wwName = cand.name;
            if (cand.activeSelf && walkwaynameToBounds.ContainsKey(wwName))
            {
                Bounds wwBounds = walkwaynameToBounds[wwName];
                float currItemYPos = wwBounds.center.y;
                float wwYSize = wwBounds.size.y;
                if (hitPointY > (currItemYPos + wwYSize / 2.0f))
                {
                    newPosY = (currItemYPos + wwYSize / 2.0f);
                }
                else if (hitPointY < (currItemYPos - wwYSize / 2.0f))
                {
                    newPosY = (currItemYPos - wwYSize / 2.0f);
                }
                else
                {
                    newPosY = hitPointY;
                }
            }
            localEndVector = new Vector3(newPosX, newPosY, 21.99f);

            
        }
        //if no walkway contains the position, take the closest one on the X axis
        else if (candidates.Count == 0)
        {

            float closestX = 1000;
            int wwCount = walkways.Count;

            for (int i = 0; i < wwCount; i++)
            {
                GameObject ww = walkways[i];
                if (ww.activeSelf)
                {
                    wwName = ww.name;
                    if (walkwaynameToBounds.ContainsKey(wwName))
                    {
                        Bounds wwBounds = walkwaynameToBounds[wwName];
                        Vector3 wwCoords = wwBounds.center;
                        Vector3 wwSizes = wwBounds.size;

                        float wwXarea = wwSizes.x / 2;

                        float wwXfarleft = wwCoords.x - wwXarea;
                        float wwXfarright = wwCoords.x + wwXarea;

                        // X_Axis
                        if (hitPointX < wwXfarleft)
                        {
                            if (wwXfarleft - hitPointX < closestX)
                            {
                                closestX = wwXfarleft - hitPointX;
                                currentWalkwayLocalCoordinates = ww;
                                newPosX = wwXfarleft;
                                if (hitPointY > (wwCoords.y + wwSizes.y / 2.0f))
                                {
                                    newPosY = (wwCoords.y + wwSizes.y / 2.0f);
                                }
                                else if (hitPointY < (wwCoords.y - wwSizes.y / 2.0f))
                                {
                                    newPosY = (wwCoords.y - wwSizes.y / 2.0f);
                                }
                                else
                                {
                                    newPosY = hitPointY;
                                }
                            }
                        }
                        else if (hitPointX > wwXfarright)
                        {
                            if (hitPointX - wwXfarright < closestX)
                            {
                                closestX = hitPointX - wwXfarright;
                                currentWalkwayLocalCoordinates = ww;
                                newPosX = wwXfarright;
                                if (hitPointY > (wwCoords.y + wwSizes.y / 2.0f))
                                {
                                    newPosY = (wwCoords.y + wwSizes.y / 2.0f);
                                }
                                else if (hitPointY < (wwCoords.y - wwSizes.y / 2.0f))
                                {
                                    newPosY = (wwCoords.y - wwSizes.y / 2.0f);
                                }
                                else
                                {
                                    newPosY = hitPointY;
                                }
                            }
                        }
                        localEndVector = new Vector3(newPosX, newPosY, 21.99f);
                    }
                }

            }

        }
        else
        {
            // Several candidates: the first one whose y band contains the point wins outright.
            // Otherwise the nearest one whose centre lies below the point is kept, and one whose
            // centre lies above replaces it only when it is at most a third as far. Example: with
            // a walkway centred 2 below and another 0.5 above, 0.5 ≤ 2/3, so the upper one wins;
            // at 1 above, the lower one stays.
            bool somethingAbove = false;
            float closestBigY = 30f;
            GameObject sitcomic = null;
            int lcdcount = candidates.Count;

            //If we are on a walkway - great
            for (int j = 0; j < lcdcount; j++)
            {
                GameObject ww = candidates[j];
                if (!somethingAbove && ww.activeSelf)
                {
                    //walkways on top of each other but same X
                    wwName = ww.name;
                    if (walkwaynameToBounds.ContainsKey(wwName))
                    {
                        Bounds wwBounds = walkwaynameToBounds[wwName];

                        float topYDistance = Math.Abs(hitPointY - wwBounds.center.y);
                        float wwyarea = wwBounds.size.y;

                        if (topYDistance < (wwyarea / 2))
                        {
                            sitcomic = ww;
                            somethingAbove = true;
                        }
                        else if (topYDistance < closestBigY)
                        {
                            if ((hitPointY - wwBounds.center.y) > 0)
                            {
                                sitcomic = ww;
                                closestBigY = topYDistance;
                            }
                        }

                    }
                }
            }

            for (int k = 0; k < lcdcount; k++)
            {
                GameObject ww = candidates[k];
                if (!somethingAbove && ww.activeSelf)
                {
                    wwName = ww.name;
                    if (walkwaynameToBounds.ContainsKey(wwName))
                    {
                        Bounds wwBounds = walkwaynameToBounds[wwName];
                        float topYDistance = Math.Abs(hitPointY - wwBounds.center.y);
                        if ((hitPointY - wwBounds.center.y) < 0)
                        {
                            if (sitcomic == null || topYDistance <= closestBigY / 3)
                            {
                                sitcomic = ww;
                                closestBigY = topYDistance * 3;
                            }
                        }
                    }
                }
            }

            if (sitcomic != null)
            {
                currentWalkwayLocalCoordinates = sitcomic;
                newPosX = hitPointX;
                if (somethingAbove)
                {
                    newPosY = hitPointY;
                }
                else if (currentWalkwayLocalCoordinates.activeSelf)
                {
                    wwName = currentWalkwayLocalCoordinates.name;
                    if (walkwaynameToBounds.ContainsKey(wwName))
                    {
                        Bounds wwBounds = walkwaynameToBounds[wwName];
                        if (hitPointY > (wwBounds.center.y + wwBounds.size.y / 2f))
                        {
                            newPosY = (wwBounds.center.y + wwBounds.size.y / 2f);
                        }
                        else if (hitPointY < (wwBounds.center.y - wwBounds.size.y / 2f))
                        {
                            newPosY = (wwBounds.center.y - wwBounds.size.y / 2f);
                        }
                        else
                        {
                            newPosY = hitPointY;
                        }
                    }
                }

                localEndVector = new Vector3(newPosX, newPosY, 21.99f);
            }
            else
            {
                Debug.Log("no relevant walkway");
            }

        }
        if (localEndVector != Vector3zero)
        {
            if (polygonWalkways != null && polygonWalkways.Count > 0 && currentWalkwayLocalCoordinates != null)
            {
                if (finalVector)
                {
                    localEndVector = theRelevantWays.GetClosestPointOnPWWForEndVector(localEndVector, polygonWalkways);
                }
                else
                {
                    localEndVector = theRelevantWays.GetClosestPointOnPWW(localEndVector, polygonWalkways);
                }
            }
        }
        else
        {
            if (polygonWalkways != null && polygonWalkways.Count > 0)
            {
                if (finalVector)
                {
                    localEndVector = theRelevantWays.GetClosestPointOnPWWForEndVector(localEndVector, polygonWalkways);
                }
                else
                {
                    localEndVector = theRelevantWays.GetClosestPointOnPWW(localEndVector, polygonWalkways);
                }
            }
        }
        PathFragment newpn = new PathFragment(localEndVector, currentWalkwayLocalCoordinates);
        return newpn;
    }

    /// <summary>
    /// Returns a zero vector until the walkways are ready, or when there are no polygon walkways.
    /// </summary>
    public Vector3 GetClosestPointOnPWW(Vector3 currentPos)
    {
        Vector3 end = Vector3zero;

        if(polygonWalkways != null && polygonWalkways.Count > 0 && AreWalkwaysReady())
        {
            end = theRelevantWays.GetClosestPointOnPWW(currentPos, polygonWalkways);
        }

        return end;
    }

    /// <summary>
    /// Runs from the first Update, after Awake and Start. RoomLoad runs on every entry;
    /// RoomFirstLoad runs only on the first visit to a level, tracked by a flag such as 5beenBefore
    /// for level 5.
    /// </summary>
    public void DoStart()
    {

        RoomLoad();

        string name = loadedLevel + "beenBefore";

        if (!GetFlag(name))
        {
            SetFlag(name, true);

            RoomFirstLoad();
        }
    }

    /// <summary>
    /// Overridable hooks with empty bodies here.
    /// </summary>
    public virtual void RoomLoad()
    {

    }

    public virtual void RoomFirstLoad()
    {

    }

    public AudioSource GetBGMusicSource()
    {
        SetBGAudioSource();
        return theBGMusic;
    }

    /// <summary>
    /// Without the persistent object the scene was started on its own: the level is stored as
    /// levelToLoad, level 0 is loaded and setup is skipped, including base.Awake. Otherwise
    /// services are resolved before the protagonist is spawned, and she is placed and sized before
    /// her mover is unsuspended; controller points are collected last.
    /// </summary>
    public virtual void Awake()
    {
        if (persist == null)
        {

            persist = GameObject.FindGameObjectWithTag("PersistentTag");
        }
        if (persist == null)
        {
            PlayerPrefs.SetInt("levelToLoad", PersistentScript.GetLoadedLevel());
            PersistentScript.LoadTheLevel(0);
            return;
        }

        base.Awake();

        // Awake runs once per component, so this Add cannot meet an existing key.
        currentPositions.Add(ProtagonistName, Vector3zero);

        loadedLevel = PersistentScript.GetLoadedLevel();

        PlayerPrefs.SetInt("levelToLoad", loadedLevel); //That's good for restarts



        if (theAppInfos == null)
        {
            theAppInfos = persist.GetComponent<PersistentScript>();
        }
        SetBGAudioSource();

        if (theBGMusic != null)
        {
            initialVolume = theBGMusic.volume;
        }

        theCamera = gameObject.GetComponent<CameraController>();
        if (theGui == null)
        {
            theGui = persist.GetComponent<Gui>();
        }

        if (theCalls == null)
        {
            theCalls = persist.GetComponent<FunctionCalls>();
        }

        if (theGui != null)
        {

            theGui.MakeCursorSwitchedOff();

            theGui.DisableMouseOver();
        }

        if (TheBgEvents == null)
        {
            TheBgEvents = persist.GetComponent<BackgroundEventsClass>();

        }

        if (theCalls)
        {
            theCalls.ResetProtagonist();
        }

        nelly = Instantiate(NellyPrefab);

        // The instance is renamed to ProtagonistName, which drops the suffix that Instantiate
        // appends.
        nelly.name = ProtagonistName;



        if (NellyWithoutShadow)
        {
            GameObject shadow_ = theCalls.GameObjectFind("NellysShadow");
            if (shadow_)
            {
                shadow_.SetActive(false);
            }
        }
        else if (NellysShadowHalfSize)
        {
            GameObject shadow_ = theCalls.GameObjectFind("NellysShadow");
            if (shadow_)
            {
                Vector3 scale = shadow_.transform.localScale;
                scale.x = scale.x / 2;
                scale.y = scale.y / 2;
                shadow_.transform.localScale = scale;
            }
        }

        if (NellyDiffuseShader)
        {
            Material diefuse = (Material)Resources.Load("nellyDiffuse");
            nelly.GetComponent<Renderer>().material = diefuse;
        }


        if (nellyAnimations == null)
        {
            nellyAnimations = nelly.GetComponent<AnimationPicker>();
        }

        if (nellyMover == null)
        {
            nellyMover = nelly.GetComponent<MoveObject>();
        }
        if (nellyMover != null)
        {
            nellysPrefabsSize = nellyMover.GetSize();

            if (Math.Abs(NellysStartPosition.x) > 0.001f || Math.Abs(NellysStartPosition.y) > 0.001f || Math.Abs(NellysStartPosition.z) > 0.001f)
            {
                if (NellysStartPosition.z > 20 && NellysStartPosition.z < 22)
                {

                    NellysStartPosition.z = 21.99f;
                }

                nellyMover.SetTargetPosition(NellysStartPosition, true); //no time so it is immediately the start position
                lastYVectorOfNelly = NellysStartPosition.y;

                if (Math.Abs(NellyStartSize) > 0.001f)
                {
                    Vector3 nellysStartSize = new Vector3(NellyStartSize * nellysPrefabsSize.x, NellyStartSize * nellysPrefabsSize.y, 1);
                    nellyMover.SetTargetSize(nellysStartSize, true); //no time so it is immediately the start size
                }
            }
            if (ShowNelly)
            {
                nellyMover.MakeVisible();

                if (nellyAnimations != null)
                {
                    if (!NellyStartDirection.Equals(string.Empty))
                    {
                        nellyAnimations.ChangeAnimationDirection(NellyStartDirection);
                    }
                    if (!NellyStartState.Equals(string.Empty))
                    {
                        nellyAnimations.ChangeAnimationState(NellyStartState);
                    }
                }

                if (!string.IsNullOrEmpty(ReverbFilterForRoom))
                {
                    ActivateReverbFilterForRoom(ReverbFilterForRoom);
                }

            }
            else
            {

                nellyMover.MakeInvisible(true); // true = we don't want the walkthrough squares to be visible
                // A hidden protagonist's AudioListener is disabled; OnLevelWasLoaded then balances
                // the listeners against the camera's.
                AudioListener temp = nelly.GetComponent<AudioListener>();
                if (temp != null)
                {
                    temp.enabled = false;
                }

            }
            // The mover is unsuspended only after position and size are set.
            nellyMover.Unsuspend();
        }
        SetEffects();
        NCGUI.SetBarHeights();

        // The inventory restore runs 1 s later, invoked by method name.
        Invoke("PostLoadInventoryRestore", 1f);

        if(nelly)
        {
            nellyTrans = nelly.GetComponent<Transform>();

        }
         
        // The controller's z starts at 22 / scale y, so Update keeps the current scale. Example:
        // scale 0.5 gives z 44.
        if (UseSizeController2 && nellyTrans)
        {
            GameObject scGO = theCalls.GameObjectFind("SizeController");
            if (scGO)
            {
                sc2Trans = scGO.GetComponent<Transform>();
                scMO = scGO.GetComponent<MoveObject>();
            }         
            Vector3 pos = sc2Trans.position;
            pos.z = 22 / nellyTrans.localScale.y;
            
            sc2Trans.position = pos;
        }

        // Points exactly at the origin are skipped, because the origin is the unset marker.
        GameObject[] points = GameObject.FindGameObjectsWithTag("ControllerTag");

        int pointCount = points.Length;

        if (pointCount > 0)
        {
            for (int i = 0; i < pointCount; i++)
            {
                if (points[i] != null)
                {
                    Vector3 pos = points[i].transform.position;
                    if (pos != Vector3zero)
                    {
                        controllerPoints.Add(new Vector2(pos.x, pos.y), points[i]);
                    }
                }
            }
        }

        if (loadedLevel >= 34 && loadedLevel != 37 || loadedLevel == 0)
        {
            NCGUI.SetPullTabsActiveState(false);
        }

        NCGUI.ActivateFadeBlack();

        if (loadedLevel != 37)
        {
            theAppInfos.SetActiveInventory(string.Empty);
        }
    }

    /// <summary>
    /// Chooses between the camera vignette effect and the sprite vignette, and configures bloom,
    /// from platform, level, settings, memory and aspect ratio; it does nothing without a main
    /// camera.
    /// </summary>
    public void SetEffects()
    {
        Camera mainCam = Camera.main;
        if (mainCam == null)
        {
            return;
        }
        if (PersistentScript.MobilePlatform)
        {
            List<int> restrictedResolutionLevels = new List<int>()
            {
                29 //Hafendame
                , 31 //Curator front
                , 33 //Curator basement
            };

            int loadedLevel = PersistentScript.GetLoadedLevel();

            bool restrictedLevel = restrictedResolutionLevels.Contains(loadedLevel);

             bool restrict = false;

            if(restrictedLevel)
            {
                float graphicsRAM = SystemInfo.graphicsMemorySize;
                float generalRAM = SystemInfo.systemMemorySize;

                // Memory sizes are in megabytes; reports of 5 or less do not restrict.
                if (graphicsRAM > 5 && graphicsRAM < 1200 )
                {
                    restrict = true;
                }

                if (generalRAM > 5 && generalRAM < 1200)
                {
                    restrict = true;
                }

            }

            if(restrict)
            { 
                VignetteAndChromaticAberration vi = mainCam.GetComponent("VignetteAndChromaticAberration") as VignetteAndChromaticAberration;
                if (vi != null)
                {
                    vi.enabled = false;
                }
                theGui.DeactivateSpriteVignette();
            }
            else
            {
                if (!PersistentScript.UseVignette)
                {
                    VignetteAndChromaticAberration temp = mainCam.GetComponent("VignetteAndChromaticAberration") as VignetteAndChromaticAberration;
                    if (temp != null)
                    {
                        temp.enabled = false;
                    }
                }
                else if (Math.Abs(PersistentScript.GetAspectRatio() - (16f / 9f)) < 0.2f)
                {
                    VignetteAndChromaticAberration temp = mainCam.GetComponent("VignetteAndChromaticAberration") as VignetteAndChromaticAberration;
                    if (temp != null)
                    {
                        // On OpenGL2 an intensity of 0.15 or more is lowered by 0.05.
                        if (SystemInfo.graphicsDeviceType == UnityEngine.Rendering.GraphicsDeviceType.OpenGL2)
                        {
                            float distThreshold = temp.intensity;
                            if (distThreshold >= 0.15f)
                            {
                                distThreshold -= 0.05f;
                                temp.intensity = distThreshold;
                            }
                        }
                        temp.enabled = true;
                    }
                    theGui.DeactivateSpriteVignette();
                }
                else
                {
                    VignetteAndChromaticAberration temp = mainCam.GetComponent("VignetteAndChromaticAberration") as VignetteAndChromaticAberration;
                    if (temp != null)
                    {
                        temp.enabled = false;
                    }
                    theGui.ActivateSpriteVignette();
                }
            }
        }
        else
        {
            if (!PersistentScript.UseVignette)
            {
                VignetteAndChromaticAberration temp = mainCam.GetComponent("VignetteAndChromaticAberration") as VignetteAndChromaticAberration;
                if (temp != null)
                {
                    temp.enabled = false;
                }
                theGui.ActivateSpriteVignette();
            }
            else if (Math.Abs(PersistentScript.GetAspectRatio() - (16f / 9f)) < 0.2f)
            {
                VignetteAndChromaticAberration temp = mainCam.GetComponent("VignetteAndChromaticAberration") as VignetteAndChromaticAberration;
                if (temp != null)
                {
                    temp.enabled = true;
                }
                theGui.DeactivateSpriteVignette();
            }
            else
            {
                VignetteAndChromaticAberration temp = mainCam.GetComponent("VignetteAndChromaticAberration") as VignetteAndChromaticAberration;
                if (temp != null)
                {
                    temp.enabled = false;
                }
                theGui.ActivateSpriteVignette();
            }
        }


        // Bloom is off unless enabled in settings. On mobile two listed levels disable it, and
        // other levels run it at a third of its intensity, disabled when that third is 0.05 or
        // less. Example: 0.3 gives 0.1 and stays enabled; 0.12 gives 0.04 and is disabled.
        BloomOptimized temp2 = mainCam.GetComponent("BloomOptimized") as BloomOptimized;
        if (!PersistentScript.UseBloom)
        {
            if (temp2)
            {
                temp2.enabled = false;
            }
        }
        else
        {
            if (temp2)
            {
                if (PersistentScript.MobilePlatform)
                {
                    
                    List<int> restrictedResolutionLevels = new List<int>()
            {
                2 //fashion show
                , 9 // curator front door
            };

                    int loadedLevel = PersistentScript.GetLoadedLevel();

                    bool restrict = restrictedResolutionLevels.Contains(loadedLevel);

                    if (restrict)
                    {
                        temp2.enabled = false;
                    }
                    else
                    {
                        float bloomLoss = (temp2.intensity) / 3;

                        if (bloomLoss > 0.05f)
                        {
                            temp2.intensity = bloomLoss;
                            temp2.enabled = true;
                        }
                        else
                        {
                            temp2.enabled = false;
                        }
                    }
                }
                else
                {
                    temp2.enabled = true;
                }
            }
        }
    }

    void PostLoadInventoryRestore()
    {

        NCPlayerPrefs.PostLoadInventoryRestore();
    }

    /// <summary>
    /// The argument only decides the Off case: Off is chosen when it contains "off" and
    /// ReverbFilterForRoom is empty; otherwise the preset comes from ReverbFilterForRoom. The
    /// filter is looked up on the spawned protagonist.
    /// </summary>
    public void ActivateReverbFilterForRoom(string theFilterName)
    {
        if (string.IsNullOrEmpty(theFilterName))
        {
            return;
        }
        AudioReverbFilter rf = nelly.GetComponent<AudioReverbFilter>();
        if (rf != null)
        {
            if (theFilterName.IndexOf("off", StringComparison.OrdinalIgnoreCase) > -1 && string.IsNullOrEmpty(ReverbFilterForRoom))
            {
                rf.reverbPreset = AudioReverbPreset.Off;
            }
            else
            {
                rf.reverbPreset = GetPresetForString(ReverbFilterForRoom);
            }
        }
    }

    /// <summary>
    /// Rebuilds the walkway index from objects tagged WalkwayTag. Each active walkway is renamed
    /// Walkway plus its list index, moved to z 21.99 and stripped of raycast hits by disabling its
    /// BoxCollider; its renderer bounds are recorded if the renderer is enabled. Inactive walkways
    /// keep their names and are not indexed. Controller points are derived when none exist.
    /// </summary>
    public void IndexWalkways()
    {
        //Walkways
        walkways = new List<GameObject>(GameObject.FindGameObjectsWithTag("WalkwayTag"));

        int wwCount = walkways.Count;

        walkwaynameToBounds = new Dictionary<string, Bounds>(wwCount);

        for (int i = 0; i < wwCount; i++)
        {
            if (walkways[i].activeSelf)
            {
                string wwName = "Walkway" + i;

                BoxCollider temp = walkways[i].GetComponent<BoxCollider>();
                if (temp)
                {
                    temp.enabled = false;
                }

                if (!walkwaynameToBounds.ContainsKey(wwName))
                {

                    walkways[i].name = wwName;

                    Transform walkTrans = walkways[i].GetComponent<Transform>();

                    // Bounds are read after the z move, so they lie on the walkway plane.
                    walkTrans.position = new Vector3(walkTrans.position.x, walkTrans.position.y, 21.99f);

                    Renderer theRenderer = walkways[i].GetComponent<Renderer>();

                    if (theRenderer && theRenderer.enabled)
                    {
                        walkwaynameToBounds.Add(wwName, theRenderer.bounds);
                    }
                }
            }
        }

        if (controllerPoints.Count == 0)
        {
            IndexControllerPoints();
        }
    }

    /// <summary>
    /// Collects objects tagged ControllerTag. When there are none, two fallback points with no
    /// object are derived: the far left and far right ends over all active walkways, each at its
    /// end walkway's centre y. Example: walkways spanning x -8 to -2 and 1 to 9 give (-8, y₁) and
    /// (9, y₂). The ±1000 start values only mark that nothing was found.
    /// </summary>
    public void IndexControllerPoints()
    {
        controllerPoints.Clear();
        GameObject[] points = GameObject.FindGameObjectsWithTag("ControllerTag");

        int pointCount = points.Length;

        if (pointCount > 0)
        {
            for (int i = 0; i < pointCount; i++)
            {
                if (points[i] != null)
                {
                    Vector3 pos = points[i].transform.position;
                    if (pos != Vector3zero)
                    {
                        controllerPoints.Add(new Vector2(pos.x, pos.y), points[i]);
                    }
                }
            }
        }
        else
        {
            Vector2 left = new Vector2(1000f, 0);
            Vector2 right = new Vector2(-1000f, 0);

            Vector2 estimatedL = left;
            Vector2 estimatedR = right;

            int wwCount = walkways.Count;
            for (int i = 0; i < wwCount; i++)
            {
                if (walkways[i].activeSelf)
                {
                    Renderer temp = walkways[i].GetComponent<Renderer>();
                    Bounds wwBounds = temp.bounds;

                    float wwXarea = wwBounds.size.x / 2;

                    Vector3 wwCoords = wwBounds.center;

                    float wwXfarleft = wwCoords.x - wwXarea;

                    if (wwXfarleft < estimatedL.x)
                    {
                        estimatedL = new Vector2(wwXfarleft, wwCoords.y);
                    }

                    float wwXfarright = wwCoords.x + wwXarea;

                    if (wwXfarright > estimatedR.x)
                    {
                        estimatedR = new Vector2(wwXfarright, wwCoords.y);
                    }
                }
            }

            if (estimatedL != left && estimatedR != right)
            {
                controllerPoints.Add(estimatedL, null);
                controllerPoints.Add(estimatedR, null);
            }
        }
    }

    /// <summary>
    /// Lowers each light carrying a LightScript to two thirds of its intensity, skipping light
    /// types whose name contains "irec".
    /// </summary>
    void ChangeLightsForMobile()
    {
        GameObject[] lights = GameObject.FindGameObjectsWithTag("LightTag");
        int lcount = lights.Length;
        for (int i = 0; i < lcount; i++)
        {
            GameObject temp = lights[i];
            LightScript lightScript = temp.GetComponent<LightScript>();
            if (lightScript != null)
            {
                Light light = temp.GetComponent<Light>();
                if (light != null)
                {
                    if (!light.type.ToString().Contains("irec"))
                    {
                        lightScript.SetLightIntensity((2f / 3f) * lightScript.GetIntensity(), true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Number of walkbehind entries to scan, set by FirstSortWalkbehinds.
    /// </summary>
    int walkCount = 0;

    /// <summary>
    /// Places each walkbehind behind or in front of the protagonist by moving its sorting order by
    /// 10. A base above her y drops the order by 10, and a base at or below her y raises it by 10.
    /// Without force, only walkbehinds whose base lies between the previous and the new y change,
    /// and the &gt;10 and &lt;10 checks stop repeated shifts. Example: order 5 becomes 15 when she
    /// walks up past its base, and 5 again when she walks back down.
    /// </summary>
    public void ResortWalkbehinds(float yVectorOfNelly, bool force = false)
    {
        Renderer walkbehind = null;
        float yVectorOfWalkbehind = 0;
        int sortingLayer = 0;
        if(walkbehindRenderers == null)
        {
            return;
        }

        int wbr = walkbehindRenderers.Length;
        

        for (int i = 0; i < walkCount; i++)
        {

            if (i < wbr)
            {
                yVectorOfWalkbehind = walkbehindFloats[i];
                if (yVectorOfWalkbehind > yVectorOfNelly)
                {
                    if ((force || yVectorOfWalkbehind <= lastYVectorOfNelly))
                    {
                        walkbehind = walkbehindRenderers[i];
                        if (walkbehind)
                        {
                            sortingLayer = walkbehind.sortingOrder;
                            if (sortingLayer > 10)
                            {
                                walkbehind.sortingOrder = sortingLayer - 10;
                            }
                        }
                        continue;
                    }
                }

                if (yVectorOfWalkbehind <= yVectorOfNelly)
                { // now in front
                    if (force || !(yVectorOfWalkbehind <= lastYVectorOfNelly)) // but was in back
                    {
                        walkbehind = walkbehindRenderers[i];
                        if (walkbehind)
                        {
                            sortingLayer = walkbehind.sortingOrder;
                            if (sortingLayer < 10)
                            {
                                walkbehind.sortingOrder = sortingLayer + 10;
                            }
                        }
                    }
                }
            }
        }

        lastYVectorOfNelly = yVectorOfNelly;
    }

    public void AddWalkway(GameObject ww)
    {
        int count = walkways.Count;
        // A new walkway is named after the current count, raised until the name is not already
        // indexed, and its bounds are added only if that name is not already indexed.
        string wwName = "Walkway" + (count);
        while (walkwaynameToBounds.ContainsKey(wwName))
        {
            count++;
            wwName = "Walkway" + (count);
        }
        ww.name = wwName;
        ww.transform.position = new Vector3(ww.transform.position.x, ww.transform.position.y, 21.99f);
        // As in IndexWalkways, the walkway is moved to z 21.99 and its BoxCollider disabled; its
        // bounds are indexed only when its renderer is enabled.
        walkways.Add(ww);
        BoxCollider temp = ww.GetComponent<BoxCollider>();
        if (temp)
        {
            temp.enabled = false;
        }

        if (!walkwaynameToBounds.ContainsKey(wwName))
        {
            Renderer rend = ww.GetComponent<Renderer>();
            if (rend && rend.enabled)
            {
                walkwaynameToBounds.Add(wwName, rend.bounds);
            }
        }
    }

    /// <summary>
    /// Unlike the walkways gathered in OnLevelWasLoaded, a polygon walkway added here is neither
    /// renamed nor moved.
    /// </summary>
    public void AddPolygonWalkway(GameObject ww)
    {
        if(ww != null)
        {
            polygonWalkways.Add(ww);
        }
    }

    public void InvokeFinalizeWalkways()
    {
        // Finalizing is deferred by 0.1 s.
        Invoke("FinalizeWalkways", 0.1f);
        theGui.DisableMouseOver();
    }

    public void InvokeFirstSortWalkbehinds()
    {
        Invoke("FirstSortWalkbehinds", 0.1f);
    }

    public void FinalizeWalkways()
    {
        //needs to run regardless of whether there are walkways to connect
        theRelevantWays = new WalkingPath(walkways);
    }


    /// <summary>
    /// Unity calls this after a scene load. It indexes rectangular and polygon walkways, balances
    /// audio listeners, hides objects flagged invisible, sorts walkbehinds and builds the
    /// WalkingPath. Outside seven listed levels it then snaps the protagonist onto the polygon
    /// walkways, and finally fades music and screen in. The snap needs theRelevantWays, so
    /// FinalizeWalkways must come first.
    /// </summary>
    void OnLevelWasLoaded()
    {
        
        IndexWalkways();

        polygonWalkways = new List<GameObject>(GameObject.FindGameObjectsWithTag("PolygonWalkwayTag"));

        int pww_count = polygonWalkways.Count;

        for (int i = 0; i < pww_count; i++)
        {
            if (polygonWalkways[i] != null)
            {
                if (polygonWalkways[i].activeSelf)
                {
                    polygonWalkways[i].name = "PolygonWalkway" + PersistentScript.IntToString(i);

                    Transform pwwTrans = polygonWalkways[i].GetComponent<Transform>();

                    pwwTrans.position = new Vector3(pwwTrans.position.x, pwwTrans.position.y, 21.99f);
                }
            }
        }

        //Make sure only one Audiolistener
        var listeners = FindObjectsOfType(typeof(AudioListener)) as AudioListener[];
        // Enabled listeners are counted only when there are several. With one or none, the count
        // stays 0 and the camera's listener is enabled; with more than one enabled, the camera's
        // listener is disabled.
        int count = 0;
        
        if (listeners.Length > 1)
        {
            foreach (AudioListener a in listeners)
            {

                if (a != null && a.enabled == true)
                {
                    count++;
                }
            }   
        }

        if (count == 0)
        {
            AudioListener temp = Camera.main.GetComponent<AudioListener>();
            if (temp != null)
            {
                temp.enabled = true;
            }

        }
        else if (count > 1)
        {
            AudioListener temp = Camera.main.GetComponent<AudioListener>();
            if (temp != null)
            {
                temp.enabled = false;
            }
        }

        GameObject[] interactiveObjects = GameObject.FindGameObjectsWithTag("InteractiveObjectTag");

        int numberOfInteractiveObjects = interactiveObjects.Length;
        for (int i = 0; i < numberOfInteractiveObjects; i++)
        {
            GameObject theIO = interactiveObjects[i];
            if (theIO == null)
            {
                break;
            }
            string name = theIO.name;
            // Objects with a stored flag named after them plus Invisible are hidden; an object
            // named Door, for instance, is checked against DoorInvisible.
            if (theAppInfos.Get(name + "Invisible"))
            {
                MakeInvisible(name, true);
            }
        }

        interactiveObjects = GameObject.FindGameObjectsWithTag("InteractiveObjectNonBlockTag");

        numberOfInteractiveObjects = interactiveObjects.Length;
        for (int i = 0; i < numberOfInteractiveObjects; i++)
        {
            GameObject theIO = interactiveObjects[i];
            if (theIO == null)
            {
                break;
            }
            string name = theIO.name;
            if (theAppInfos.Get(name + "Invisible"))
            {
                MakeInvisible(theIO.name, true);
            }
        }

        interactiveObjects = GameObject.FindGameObjectsWithTag("InteractiveObjectAndWalkbehindTag");

        numberOfInteractiveObjects = interactiveObjects.Length;
        for (int i = 0; i < numberOfInteractiveObjects; i++)
        {
            GameObject theIO = interactiveObjects[i];
            if (theIO == null)
            {
                break;
            }
            string name = theIO.name;
            if (theAppInfos.Get(name + "Invisible"))
            {
                MakeInvisible(theIO.name, true);
            }
        }

        FirstSortWalkbehinds();
        FinalizeWalkways();

        if (loadedLevel != 7 && loadedLevel != 9 && loadedLevel != 29 && loadedLevel != 34 && loadedLevel != 35 && loadedLevel != 37 && loadedLevel != 38)
        {
            if (nellyMover == null)
            {
                nellyMover = theCalls.GetNellyMover();
            }
            if (nellyMover != null)
            {
                if (nellyMover.enabled)
                {
                    Vector3 nellyPos = nellyMover.GetPosition();

                    // She is moved only when she is more than 0.05 off the nearest polygon walkway
                    // point in x or y, and she keeps her current size y.
                    Vector3 fixed_position = theRelevantWays.GetClosestPointOnPWW(nellyPos, polygonWalkways);
                    if (Math.Abs(nellyPos.x - fixed_position.x) > 0.05f || Math.Abs(nellyPos.y - fixed_position.y) > 0.05f)
                    {
                        BeamNellyToPositionWithSize(fixed_position, nellyMover.GetSize().y);
                    }
                }
            }
        }
        FinishLevelLoad();
    }

    void FinishLevelLoad()
    {
        // The music fade starts now and the screen wipe 0.5 s later.
        FadeInBackgroundMusic();
        Invoke("BlendIn", 0.5f);
    }

    void BlendIn()
    {
        if (theCalls != null)
        {
            theCalls.DoWipe("fade", 1.3333334f, false, false);
        }

    }

    /// <summary>
    /// The source's volume as set in the scene becomes the fade target: the volume is zeroed,
    /// playback started and faded up over 3 s. Without a source, UnDuckToVolumeInTime does nothing.
    /// </summary>
    void FadeInBackgroundMusic()
    {
        if (loadedLevel != 33)
        {
            float origVol = 0.3f;

            SetBGAudioSource();
            if (theBGMusic != null)
            {



                origVol = theBGMusic.volume;
                theBGMusic.volume = 0f;
                theBGMusic.Play();
            }
            UnDuckToVolumeInTime(origVol, 3f);
        }
    }


    /// <summary>
    /// Gathers objects with four walkbehind tags and keeps those whose renderer is on the sorting
    /// layer NellyLayer. Each base y is the bottom of the renderer bounds, or the bottom of the
    /// collider when the object has one with a different bottom. Example: bounds centred at y 1
    /// with height 4 give a base of -1. The arrays are sized for all tagged objects, with walkCount
    /// limiting the scan, and a forced sort then sets every order for her current y.
    /// </summary>
    public void FirstSortWalkbehinds()
    {
        GameObject[] walkbehinds = GameObject.FindGameObjectsWithTag("WalkbehindTag");
        GameObject[] walkbehindsAndIO = GameObject.FindGameObjectsWithTag("InteractiveObjectAndWalkbehindTag");
        GameObject[] walkbehindsAndNPC = GameObject.FindGameObjectsWithTag("NPCandWalkbehindTag");
        GameObject[] walkbehindsWalkbehindAndExit = GameObject.FindGameObjectsWithTag("WalkbehindAndExitTag");

        List<GameObject> wbs = new List<GameObject>();
        wbs.AddRange(walkbehinds);
        wbs.AddRange(walkbehindsAndIO);
        wbs.AddRange(walkbehindsAndNPC);
        wbs.AddRange(walkbehindsWalkbehindAndExit);
        int walkbehindCount = 0;

        

        int numberOfWalkbehinds = wbs.Count;
        if (wbs != null && numberOfWalkbehinds > 0)
        {
            walkbehindRenderers = new Renderer[numberOfWalkbehinds];
            walkbehindFloats = new float[numberOfWalkbehinds];
            //go through all walkbehinds tagged with this type:
            foreach (GameObject walkbehind in wbs)
            {
                Renderer theRenderer = walkbehind.GetComponent<Renderer>();
                if (theRenderer != null)
                {
                    if (walkbehind != null)
                    {
                        if (theRenderer.sortingLayerName.Equals("NellyLayer"))
                        {
                            Bounds rendererBounds = theRenderer.bounds;
                            float yOfBounds = rendererBounds.center.y - rendererBounds.size.y / 2;

                            Collider theCollider = walkbehind.GetComponent<Collider>();
                            if (theCollider != null)
                            {
                                Bounds colliderBounds = theCollider.bounds;
                                float yOfCollBounds = colliderBounds.center.y - colliderBounds.size.y / 2;
                                if (yOfCollBounds > yOfBounds || yOfCollBounds < yOfBounds)
                                {

                                    yOfBounds = yOfCollBounds;
                                }
                            }
                            walkbehindRenderers[walkbehindCount] = theRenderer;
                            walkbehindFloats[walkbehindCount] = yOfBounds;

                            walkbehindCount++;
                        }
                    }
                }

            }
            walkCount = walkbehindCount + 1;
        }

        if (nellyMover)
        {
            ResortWalkbehinds(nellyMover.GetPosition().y, true);
        }
    }

    /// <summary>
    /// Throws on null; when the same object appears more than once, the last match is removed. Its
    /// bounds entry stays indexed under its former name, and AddWalkway's name search skips names
    /// already indexed.
    /// </summary>
    public void RemoveWalkway(GameObject ww)
    {
        if (ww == null)
        {
            throw new System.ArgumentNullException("ww");
        }

        int index = -1;
        int wwcount = walkways.Count;
        for (int i = 0; i < wwcount; i++)
        {
            if (ww == walkways[i])
            {
                index = i;
            }
        }

        if (index != -1)
        {
            walkways[index].name = "Walkway"; //so we don't have resetting issues
            walkways.RemoveAt(index);
        }
        else
        {
            Debug.Log(index + " not found");
        }
    }

    /// <summary>
    /// Both values must exceed 1; otherwise 800×600 is returned.
    /// </summary>
    public Vector2 GetOriginalBackgroundSize()
    {
        if (OriginalBackgroundX > 1 && OriginalBackgroundY > 1)
        {
            return new Vector2(OriginalBackgroundX, OriginalBackgroundY);
        }
        else
        {
            return new Vector2(800, 600);
        }

    }

    /// <summary>
    /// Instantiate appends (Clone) to names; names containing "lone" are cut at the first '(', so
    /// Lamp(Clone) becomes Lamp. A null prefab gives null.
    /// </summary>
    public GameObject InstantiatePrefab(GameObject thePrefab)
    {
        if (thePrefab != null)
        {
            GameObject gameObjectInstance = Instantiate(thePrefab);
            string instancename = gameObjectInstance.name;
            if (instancename.Contains("lone"))
            {
                int cloneindex = instancename.IndexOf('(');
                if (cloneindex > -1)
                {
                    instancename = instancename.Substring(0, cloneindex);
                }
            }
            gameObjectInstance.name = instancename;
            return gameObjectInstance;
        }

        return null;
    }

    /// <summary>
    /// Hook for subclasses; the body is empty here.
    /// </summary>
    public virtual void AfterMovie()
    {

    }
}
