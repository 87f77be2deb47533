/*
 * Drives a Unity Animator from animation states and directions, given either as enum values or as
 * names. Each request is queued as a ("State" or "Direction", integer) pair. DoAnimationChange
 * then drains the queue: it writes the integer parameters "Direction" and "State", fires a trigger
 * of the same name for some states, and resets cached triggers on Idle. While
 * WaitForMovementFinishedOfObject is set, requests only queue until MovementFinished or another
 * flush runs them, and the flag then clears. Name lookups use static lists built once from the two
 * nested enums and shared by every instance.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AnimationPicker : MonoBehaviour
{
    /// <summary>
    /// Read only in Awake when AutoStart is set; they are exact enum names, and an unknown name
    /// falls back to Idle or Downward.
    /// </summary>
    public string StartAnimState;
    public string StartAnimDirection;
    public bool AutoStart;
    /// <summary>
    /// When set, the next MovementFinished plays InteractionStateAfterwards, or Interact if that is
    /// empty or "Interact", and then clears this flag.
    /// </summary>
    public bool InteractAfterwards { get; set; }
    public string InteractionStateAfterwards;

    /// <summary>
    /// While true, the Change* methods only enqueue; DoAnimationChange sets this back to false once
    /// it has emptied the queue.
    /// </summary>
    public bool WaitForMovementFinishedOfObject;
    public string NameOfObjectToWaitFor;
    public bool MovementFinishedOfObject;
    /// <summary>
    /// DeactivateMovement makes DoAnimationChange stop at a queued Walk or StartWalk state;
    /// DeactivateDirectionChange makes it drop queued direction entries.
    /// </summary>
    public bool DeactivateMovement;
    public bool DeactivateDirectionChange;

    /// <summary>
    /// Pending changes in call order; the value is the enum's integer, written straight into the
    /// Animator parameter named by the key.
    /// </summary>
    Queue<KeyValuePair<string, int>> animationsToDo = new Queue<KeyValuePair<string, int>>();

    private AnimState activeState;
    private AnimDirection activeDirection = AnimDirection.Downward;
    private Animator theAnimator;

    /// <summary>
    /// Stays true until the first flush that reaches the end, so the first requested direction and
    /// pair are applied even when they equal the defaults.
    /// </summary>
    private bool firstMove = true;
    /// <summary>
    /// Filled by GetStringToHash; on Idle, every cached name that is also an Animator parameter has
    /// its trigger reset.
    /// </summary>
    private Dictionary<string, int> stringToHashCache = new Dictionary<string, int>();
	/// <summary>
	/// When true, "Direction" and "State" are written without checking that the controller has
	/// those parameters.
	/// </summary>
	private bool isNelly;
	private AnimatorControllerParameter[] parameters;
	private int paramSize;

    public AnimState GetActiveState()
    {
        return activeState;
    }

    public AnimDirection GetActiveDirection()
    {
        return activeDirection;
    }

    /// <summary>
    /// The capacities match the enums, with 43 AnimState members and 9 AnimDirection members. Each
    /// value list and its string list are filled in step, so index i of one matches index i of the
    /// other.
    /// </summary>
    private static List<AnimState> animStateCache = new List<AnimState>(2*21+1);
    private static List<AnimDirection> animDirectionCache = new List<AnimDirection>(9);
    private static List<string> animStateStringCache = new List<string>(2*21+1);
    private static List<string> animDirectionStringCache = new List<string>(9);
    /// <summary>
    /// The Count checks stop a later instance from appending duplicates. Enum.GetValues returns
    /// values sorted by value, so a list index equals the enum's integer here.
    /// </summary>
    public void FillCaches()
    {
        if (animDirectionCache.Count <= 0 || animDirectionStringCache.Count <= 0)
        {
            Array animDirectionValues = Enum.GetValues(typeof(AnimDirection));
            foreach (AnimDirection aniDir in animDirectionValues)
            {
                animDirectionCache.Add(aniDir);
                animDirectionStringCache.Add(aniDir.ToString());
            }
        }

        if (animStateCache.Count <= 0 || animStateStringCache.Count <= 0)
        {
            Array animStateValues = Enum.GetValues(typeof(AnimState));
            foreach (AnimState aniState in animStateValues)
            {
                animStateCache.Add(aniState);
                animStateStringCache.Add(aniState.ToString());
            }
        }
    }

    // Use this for initialization
    void Awake()
    {
        FillCaches();
        theAnimator = GetComponent<Animator>();

        // With AutoStart, a state alone keeps the default Downward direction, and a direction
        // alone is paired with Idle.
        if (AutoStart)
        {
            if (!string.IsNullOrEmpty(StartAnimState))
            {
                if (!string.IsNullOrEmpty(StartAnimDirection))
                {
                    ChangeAnimation(StartAnimDirection, StartAnimState);
                }
                else
                {
                    ChangeAnimationState(StartAnimState);
                }
            }
            else if (!string.IsNullOrEmpty(StartAnimDirection))
            {
                ChangeAnimationDirection(StartAnimDirection);
                ChangeAnimationState(AnimState.Idle);
            }
        }
        else
        {
            // DoAnimationChange enables the Animator, so the disabling below must come after these
            // calls. Objects whose name lacks "Nelly" start with it off until the next flush turns
            // it back on.
            ChangeAnimationDirection(AnimDirection.Downward);
            ChangeAnimationState(AnimState.Idle);
            
            if (!name.Contains("Nelly"))
            {
                theAnimator.enabled = false;
            }
            
        }

        // Replaces any Inspector value with "Nelly" on every Awake.
        NameOfObjectToWaitFor = "Nelly";

		GameObject pG = GameObject.FindGameObjectWithTag("PersistentTag");
        if (pG)
        {
            theGui = pG.GetComponent<Gui>();
        }

		// Set only here, after the start-up changes above, so those changes still pass through
		// HasParameter; that call has already loaded parameters lazily, and these lines read them
		// again.
		isNelly = name.Contains("elly");
		parameters = theAnimator.parameters;
		paramSize = parameters.Length;
    }

    /// <summary>
    /// Parses free text into a direction, a state or both. The search is a case-insensitive
    /// substring match that keeps the longest matching enum name, and a match counts only if fewer
    /// than 3 characters of the text are left unmatched.
    /// </summary>
    public void ChangeAnimationStateOrDirectionOrBoth(string toChangeTo)
    {
        AnimDirection dir = AnimDirection.Downward;

        bool foundDir = false;
        int foundDirLen = 0;
        int theCount = animDirectionStringCache.Count;
        if (theCount == 0)
        {
            this.FillCaches();
        }
        // Only a longer name replaces the current match. Example: "LeftDownward" contains Left
        // (4), Downward (8) and LeftDownward (12), so LeftDownward is kept; 12 − 12 = 0 < 3, which
        // makes it a pure direction change.
        for (int i = 0; i < theCount; i++)
        {
            string enumName = animDirectionStringCache[i];
            int theEnumNameLength = enumName.Length;
            if (theEnumNameLength > foundDirLen && toChangeTo.IndexOf(enumName, StringComparison.OrdinalIgnoreCase) >= 0)
            {
                foundDir = true;
                foundDirLen = theEnumNameLength;
                dir = animDirectionCache[i];
            }
        }

        if (foundDir && toChangeTo.Length - foundDirLen < 3)
        {
            this.ChangeAnimationDirection(dir);
        }
        else
        {
            // Example "WalkLeft": direction Left leaves 8 − 4 = 4 characters, so states are
            // searched. Walk matches, 8 − (4 + 4) = 0, and both are applied together. Text that
            // matches nothing, or leaves 3 or more characters over, changes nothing.
            AnimState state = AnimState.Idle;
            bool foundState = false;
            int foundStateLen = 0;
            theCount = animStateCache.Count;
            if (theCount == 0)
            {
                this.FillCaches();
            }            
            for (int i = 0; i < theCount; i++)
            {
                string enumName = animStateStringCache[i];
                int theEnumNameLength = enumName.Length;
                if (theEnumNameLength > foundStateLen && toChangeTo.IndexOf(enumName, StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    foundState = true;
                    foundStateLen = theEnumNameLength;
                    state = animStateCache[i];
                }
            }

            if (foundState && foundDir && toChangeTo.Length - (foundDirLen + foundStateLen) < 3)
            {
                this.ChangeAnimation(dir, state);
            }
            else if (foundState && toChangeTo.Length - foundStateLen < 3)
            {
                this.ChangeAnimationState(state);
            }
        }
    }

    /// <summary>
    /// Exact, case-sensitive match; unknown names become Idle.
    /// </summary>
    public void ChangeAnimationState(string state)
    {
        ChangeAnimationState(StringToState(state));
    }

    /// <summary>
    /// No equality check here: a repeated state is written again and its trigger fires again.
    /// </summary>
    public void ChangeAnimationState(AnimState state)
    {
        animationsToDo.Enqueue(new KeyValuePair<string, int>("State", (int)state));
        if (!WaitForMovementFinishedOfObject)
        {
            DoAnimationChange();
        }
    }

    public void ChangeAnimationDirection(string direction)
    {
        ChangeAnimationDirection(StringToDirection(direction));
    }

    /// <summary>
    /// A repeated direction is still queued, but DoAnimationChange skips it unless firstMove is
    /// set.
    /// </summary>
    public void ChangeAnimationDirection(AnimDirection direction)
    {
        animationsToDo.Enqueue(new KeyValuePair<string, int>("Direction", (int)direction));
        if (!WaitForMovementFinishedOfObject)
        {
            DoAnimationChange();            
        }
    }

    public void ChangeAnimation(string theDir, string theState)
    {
        ChangeAnimation(StringToDirection(theDir), StringToState(theState));
    }

    /// <summary>
    /// Does nothing when both values already match, except before the first flush. Direction is
    /// queued first, so the Animator already has the new direction when the state switches.
    /// </summary>
    public void ChangeAnimation(AnimDirection direction, AnimState state)
    {
		if (activeDirection != direction || activeState != state || firstMove)
        {
            animationsToDo.Enqueue(new KeyValuePair<string, int>("Direction", (int)direction));
            animationsToDo.Enqueue(new KeyValuePair<string, int>("State", (int)state));

            if (!WaitForMovementFinishedOfObject)
            {
                DoAnimationChange();
            }
        }
    }

    /// <summary>
    /// Triggers missing from the controller are ignored; the hash lookup also caches the name, so
    /// Idle can reset it later.
    /// </summary>
    void SetTheTrigger(string anim)
    {
        if(HasParameter(anim))
        {
            theAnimator.SetTrigger(GetStringToHash(anim));
        }
    }

    public void DoAnimationChange()
    {
        if (!theAnimator.enabled)
        {
            theAnimator.enabled = true;
        }

        while(animationsToDo.Count > 0)
        {
            KeyValuePair<string, int> anim = animationsToDo.Dequeue();

            if (anim.Key.Equals("Direction") && !DeactivateDirectionChange)
            {
                int valueOfDir = anim.Value;
                // activeDirection changes only when the value is actually written to the Animator.
                if (valueOfDir != (int)this.activeDirection || this.firstMove)
                {
					if(isNelly || HasParameter("Direction")){
						theAnimator.SetInteger("Direction", valueOfDir);
                        activeDirection = (AnimDirection)valueOfDir;
					}
                }
            }
            else if (anim.Key.Equals("State"))
            {
                int valueOfState = anim.Value;

                // Returning here leaves any later entries queued and leaves firstMove and
                // WaitForMovementFinishedOfObject unchanged; the next flush resumes with those
                // entries.
                if (DeactivateMovement)
                {
                    if (valueOfState == (int)AnimState.Walk || valueOfState == (int)AnimState.StartWalk)
                        return;
                }

				// The state integer is written on every entry, even when it equals the current
				// state.
				if(isNelly || HasParameter("State")){
						theAnimator.SetInteger("State", valueOfState);
                        activeState = (AnimState)valueOfState;
				}			

                // Only the listed states fire a trigger named like the state. Walk, Talk, Static
                // and the other unlisted states rely on the integer alone.
                switch (valueOfState)
                {
                    case (int)AnimState.Interact:
                        SetTheTrigger("Interact");
                        break;
                    case (int)AnimState.ModifiedInteract:
                        SetTheTrigger("ModifiedInteract");
                        break;
                    case (int)AnimState.SecondModifiedInteract:
                        SetTheTrigger("SecondModifiedInteract");
                        break;
                    case (int)AnimState.Alt1:
                        SetTheTrigger("Alt1");
                        break;
                    case (int)AnimState.MAlt1:
                        SetTheTrigger("MAlt1");
                        break;
                    case (int)AnimState.SMAlt1:
                        SetTheTrigger("SMAlt1");
                        break;
                    case (int)AnimState.Alt2:
                        SetTheTrigger("Alt2");
                        break;
                    case (int)AnimState.MAlt2:
                        SetTheTrigger("MAlt2");
                        break;
                    case (int)AnimState.SMAlt2:
                        SetTheTrigger("SMAlt2");
                        break;
                    case (int)AnimState.Alt3:
                        SetTheTrigger("Alt3");
                        break;
                    case (int)AnimState.MAlt3:
                        SetTheTrigger("MAlt3");
                        break;
                    case (int)AnimState.SMAlt3:
                        SetTheTrigger("SMAlt3");
                        break;
                    case (int)AnimState.Invisible:
                        SetTheTrigger("Invisible");
                        break;
                    case (int)AnimState.Start:
                        SetTheTrigger("Start");
                        break;
                    case (int)AnimState.LongInteract:
                        SetTheTrigger("LongInteract");
                        break;
                    case (int)AnimState.LongInteractEnd:
                        SetTheTrigger("LongInteractEnd");
                        break;
                    case (int)AnimState.Sigh:
                        SetTheTrigger("Sigh");
                        break;
                    case (int)AnimState.DisplayItem:
                        SetTheTrigger("DisplayItem");
                        break;
                    case (int)AnimState.LateTransform:
                        SetTheTrigger("LateTransform");
                        break;
                    case (int)AnimState.DisplaySpecialItem:
                        SetTheTrigger("DisplaySpecialItem");
                        break;
                    case (int)AnimState.TMAlt3:
                        SetTheTrigger("TMAlt3");
                        break;
                    case (int)AnimState.Drink:
                        SetTheTrigger("Drink");
                        break;
                    case (int)AnimState.KickDoor:
                        SetTheTrigger("KickDoor");
                        break;
                    case (int)AnimState.Eat:
                        SetTheTrigger("Eat");
                        break;
                    // Clears every trigger this component has set, plus any other cached name that
                    // is a parameter, so a pending one-shot trigger cannot fire after a return to
                    // Idle.
                    case (int)AnimState.Idle:
                        Dictionary<string,int>.KeyCollection keys = stringToHashCache.Keys;

                        foreach(string st in keys)
                        {
                            if (HasParameter(st))
                            {
                                theAnimator.ResetTrigger(stringToHashCache[st]);
                            }
                            
                        }
                        break;
                    default:
                        break;                  
                }
            }
        }

        this.firstMove = false;

        // Once the queue is drained, waiting ends and later changes apply immediately.
        if (this.WaitForMovementFinishedOfObject && this.animationsToDo.Count == 0)
        {
            this.WaitForMovementFinishedOfObject = false;
        }
    }

    /// <summary>
    /// Computes Animator.StringToHash once per name and reuses the stored value afterwards.
    /// </summary>
    private int GetStringToHash(string str)
    {
        if (stringToHashCache.ContainsKey(str))
        {
            return stringToHashCache[str];
        }
        else
        {
            int hash = Animator.StringToHash(str);
            stringToHashCache.Add(str, hash);
            return hash;
        }
    }

    string DirectionToString(AnimDirection direction)
    {
        return direction.ToString();
    }

    /// <summary>
    /// Returns the Animator hash of the text, not the enum's integer, and adds the name to the set
    /// of triggers reset on Idle.
    /// </summary>
    public int StringToDirectionInt(string dir)
    {
        return GetStringToHash(dir);
    }

    /// <summary>
    /// Exact match without filling the caches, so it relies on FillCaches having run, as Awake does
    /// first. An unknown name becomes Downward.
    /// </summary>
    private AnimDirection StringToDirection(string direction)
    {
        int countDirCache = animDirectionCache.Count;
        for(int i = 0; i < countDirCache; i++)
        {
            if(animDirectionStringCache[i].Equals(direction))
            {
                return animDirectionCache[i];
            }
        }

        return AnimDirection.Downward;
    }

    /// <summary>
    /// Returns the cache index, which equals the enum integer because GetValues sorts by value; a
    /// value not found gives 0 (Right).
    /// </summary>
    public int DirectionToInt(AnimDirection direction)
    {
        int countDirCache = animDirectionCache.Count;
        for (int i = 0; i < countDirCache; i++)
        {
            if(animDirectionCache[i] == direction)
            {
                return i;
            }
        }

        return 0;
    }

    string StateToString(AnimState state)
    {
        return state.ToString();
    }

    public int StringToStateInt(string state)
    {
        return GetStringToHash(state);
    }

    /// <summary>
    /// Fills the caches if they are empty and rereads the count before matching; an unknown name
    /// becomes Idle.
    /// </summary>
    private AnimState StringToState(string state)
    {
        int theCountstate = animStateCache.Count;
        if (theCountstate == 0)
        {
            this.FillCaches();
            theCountstate = animStateCache.Count;
        }

        for (int i = 0; i < theCountstate; i++)
        {
            if (animStateStringCache[i].Equals(state))
            {
                return animStateCache[i];
            }
        }

        return AnimState.Idle;
    }

    Gui theGui;

    /// <summary>
    /// With InteractAfterwards set, the interaction is queued and then flushed explicitly, because
    /// while waiting the Change* calls only enqueue. Otherwise a waiting queue is flushed, or the
    /// state drops to Static. Gui is notified afterwards whenever it can be found.
    /// </summary>
    void MovementFinished()
    {
        if (InteractAfterwards)
        {
            if (String.IsNullOrEmpty(InteractionStateAfterwards)
                || InteractionStateAfterwards.Equals("Interact"))
            {
                ChangeAnimationState(AnimState.Interact);
            }
            else
            {
                ChangeAnimationStateOrDirectionOrBoth(InteractionStateAfterwards);
            }
            InteractAfterwards = false;
            DoAnimationChange();
        }
        else
        {
            if (WaitForMovementFinishedOfObject)
            {
                DoAnimationChange();
            }
            else
            {

                ChangeAnimationState(AnimState.Static);
               
            }
        }

        // Retries the lookup in case the tagged object was not found during Awake.
        if (!theGui)
        {
            GameObject pG = GameObject.FindGameObjectWithTag("PersistentTag");
            if (pG)
            {
                theGui = pG.GetComponent<Gui>();
            }
        }

        if (theGui)
        {
            theGui.MovementFinished();
        }
    }

    /// <summary>
    /// Only the three talk states return to Idle; any other state is left as it is.
    /// </summary>
    public void StopTalkingAnim()
    {
        if (activeState == AnimState.Talk || 
            activeState == AnimState.ModifiedTalk || 
            activeState == AnimState.SecondModifiedTalk)
        {
            ChangeAnimationState(AnimState.Idle);
        }
    }

    /// <summary>
    /// Linear scan by exact name. The array is read lazily, so a controller with no parameters is
    /// read again on every call.
    /// </summary>
    public bool HasParameter(string paramName)
    {
        if(paramSize == 0 || parameters==null)
        {
            this.parameters = theAnimator.parameters;
            this.paramSize = parameters.Length;
        }

        for (int i = 0; i < paramSize; i++)
        {
            AnimatorControllerParameter param = parameters[i];
            if (param.name == paramName)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Each member's integer is what DoAnimationChange writes to "Direction", and DirectionToInt
    /// relies on values running 0 to 8. Reordering members therefore changes the values the
    /// Animator receives.
    /// </summary>
    public enum AnimDirection
    {
        Right,
        RightDownward,
        Downward,
        LeftDownward,
        Left,
        LeftUpward,
        Upward,
        RightUpward,
        None
    };

    /// <summary>
    /// Each member's integer is written to "State", and the member names double as the text that
    /// ChangeAnimationStateOrDirectionOrBoth searches for.
    /// </summary>
    public enum AnimState
    {
        Idle,
        Walk,
        Talk,
        Interact,
        StartWalk,
        Static,
        Appear,
        Alt1,
        Alt2,
        Alt3,
        ModifiedIdle,
        ModifiedWalk,
        ModifiedTalk,
        ModifiedInteract,
        ModifiedStartWalk,
        ModifiedStatic,
        ModifiedAppear,
        MAlt1,
        MAlt2,
        MAlt3,
        SecondModifiedIdle,
        SecondModifiedWalk,
        SecondModifiedTalk,
        SecondModifiedInteract,
        SecondModifiedStartWalk,
        SecondModifiedStatic,
        SecondModifiedAppear,
        SMAlt1,
        SMAlt2,
        SMAlt3,
        Nothing,
        Invisible,
        Start,
        LongInteract,
        LongInteractEnd,
        Sigh,
        DisplayItem,
        LateTransform,
        DisplaySpecialItem,
        TMAlt3,
        Drink,
        KickDoor,
        Eat
    };
}
