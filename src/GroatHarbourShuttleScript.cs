/*
 * Moves the shuttle between the harbour and level 7. CallShuttle teleports ShuttleObject to the
 * leave point, shows its parts and glides it down over timeForLeaving. A chain of Unity Invoke
 * timers then stops the wheel and opens the door; if Nelly rode in, it walks her out and restores
 * her layer. Boarding through Interact runs the reverse: Nelly steps in, is parented and hidden,
 * and the door closes. SendShuttle then glides the shuttle up, and GotoPeak loads level 7. Several
 * methods fetch theCalls lazily from the object tagged "PersistentTag".
 */
using UnityEngine;

public class GroatHarbourShuttleScript : ObjectInteractive 
{
    /// <summary>
    /// Stores CallShuttle's argument. AfterStopWheel runs later from an Invoke timer and takes no
    /// parameters, so it reads this to know whether to reveal Nelly.
    /// </summary>
    bool withNelly = false;
    /// <summary>
    /// Travel time in seconds for both glides. With the default 2, StopWheel fires at 1.99 s, just
    /// before arrival, and a ride with Nelly blocks input for 4 + 2 = 6 s.
    /// </summary>
    float timeForLeaving = 2.0f;

    public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
    {
        NellyLookingDirectionTowardsThisObject(); 
        QueueDisplayStringWithNumber(3434);
    }

    public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
    {
        if (theCalls == null) {
            if (persist == null) {
                persist = GameObject.FindGameObjectWithTag ("PersistentTag");
            }
            if (persist) {
                theCalls = persist.GetComponent<FunctionCalls> ();
            } 
        }
        QueueBlockTouchEvent();
        theCalls.ClearPathAndAnimations();
        // Places Nelly at the door at size 0.45, the same value CallShuttle later passes to
        // DoResetNellysSize.
        MoveNellyToExactPositionAndSize(new Vector3(-12.0787f, -1.460884f, 21.99f), 0.45f);
        QueueBlockTouchEvent();
        QueueInvokeInThisObject("ParentStuff");
        QueueAnimationForProtagonist("Downward");
        QueueWait(0.7f);
        QueueMakeVisibleByName("ShuttleDoorClosed");
        QueueMakeInvisibleByName("ShuttleDoorOpen");
        QueueMakeInvisibleByName("Nelly");
        QueueDoSoundEffect("door_slam");
        QueueWait(0.5f);
        // SendShuttle follows the door slam and a half-second wait. No unblock is queued after it,
        // because GotoPeak loads level 7 next.
        QueueInvokeInThisObject("SendShuttle");
        QueueBlockTouchEvent();
    }
    /// <summary>
    /// Clearing "shuttleHere" lets the lever call the shuttle again on a later visit.
    /// </summary>
    void GotoPeak()
    {
        SetFlag ("shuttleHere", false);
        QueueLevelLoad (7);
    }
    /// <summary>
    /// Shows the front panel and hides Nelly's shadow. It drops her to sorting layer "BehindNelly",
    /// order 6, so the front draws over her, and parents her to "Shuttle".
    /// </summary>
    void ParentStuff()//called after some time (QueueInvoke) in Interact
    {
        MakeVisible("ShuttleFront"); //just in case
        MakeInvisible("NellysShadow", true); 
        GameObject nelly = theCalls.FindProtagonist();
        ObjectInteractive nellySortingLayer = nelly.GetComponent<ObjectInteractive>();
        if (nellySortingLayer)
        {
            nellySortingLayer.SetSortingLayerName("BehindNelly");
            nellySortingLayer.SetSortingLayerOrder(6);
        }
        GameObject shuttleObject = theCalls.GameObjectFind("Shuttle");
        if (nelly && shuttleObject)
        {
            nelly.transform.SetParent(shuttleObject.transform);
        }
    }
    public void SendShuttle() //called after some time (QueueInvoke) in Interact
    {
        if (theCalls == null) {
            if (persist == null) {
                persist = GameObject.FindGameObjectWithTag ("PersistentTag");
            }
            if (persist) {
                theCalls = persist.GetComponent<FunctionCalls> ();
            } 
        }
        Vector3 vShuttlePos = new Vector3(-16.25f, 2.3f, 21.7f);
        GameObject nelly = theCalls.FindProtagonist();
        QueueBlockTouchEvent(); //stop Touch Event
        GameObject shuttleObject = theCalls.GameObjectFind("ShuttleObject");
        nelly.transform.SetParent(shuttleObject.transform);
        if (shuttleObject != null)
        {
            MoveObject moveShuttleObject = shuttleObject.GetComponent<MoveObject>();
            if (moveShuttleObject != null)
            {
                Animate("ShuttleWheel", "Interact");
            	DoSound("shuttle_wheel", "ShuttleObject");
                // The glide takes timeForLeaving, while GotoPeak is invoked 1.5 s after this call,
                // before a 2 s glide has finished.
                moveShuttleObject.SetTargetPosition(vShuttlePos, timeForLeaving);
                moveShuttleObject.Unsuspend();
            }
        }

        Invoke("GotoPeak", 1.5f);
    }

    /// <summary>
    /// Queues CallShuttle by name, so it runs after the steps the lever already queued: Nelly's
    /// walk and reach.
    /// </summary>
    public void QueueCallShuttle()
    {
        QueueInvokeInThisObject("CallShuttle");
    }
    #region CallShuttle
    public void CallShuttle()
    {
        CallShuttle(false);
    }
    public void CallShuttle(bool withNellyInside) //also called through QueueCallShuttle
    {
        withNelly = withNellyInside;

        // Input blocking has three cases. Before "notFirstTimeGH" is set, touch events are blocked
        // with no timed end in this method. A ride with Nelly blocks for 4 + timeForLeaving, 6 s
        // by default. An empty arrival blocks for 3.5 s.
        if (!GetFlag("notFirstTimeGH")) //GroatHarbour has not yet been visited
        {
            theCalls.BlockTouchEvents(); //stop Touch Event
            
        } else if (withNelly) {
            BlockInputForSeconds(4 + timeForLeaving); //block inputs
        } else {
            BlockInputForSeconds(3.5f); //block inputs
        }
        Vector3 vShuttlePos = new Vector3(-11.95f, 0.41f, 21.99f);
        Vector3 vShuttleLeavePos = new Vector3(-16.25f, 2.3f, 21.99f);
        if (theCalls == null) {
            if (persist == null) {
                persist = GameObject.FindGameObjectWithTag ("PersistentTag");
            }
            if (persist) {
                theCalls = persist.GetComponent<FunctionCalls> ();
            } 
        }
        GameObject shuttleObject = theCalls.GameObjectFind("ShuttleObject");
        if (shuttleObject != null)
        {
            shuttleObject.transform.position = vShuttleLeavePos;
            MoveObject moveShuttleObject = shuttleObject.GetComponent<MoveObject>();
            if (moveShuttleObject != null)
            {
                GameObject shuttleWheel = theCalls.GameObjectFind("ShuttleWheel");
                GameObject shuttle = theCalls.GameObjectFind("Shuttle");
                GameObject shuttleDoorClosed = theCalls.GameObjectFind("ShuttleDoorClosed");
                GameObject shuttleDoorOpen = theCalls.GameObjectFind("ShuttleDoorOpen");
                GameObject shuttleFront = theCalls.GameObjectFind("ShuttleFront");
                if (shuttleWheel != null && shuttle != null && shuttleDoorOpen != null && shuttleDoorClosed != null)
                {
                    shuttleWheel.GetComponent<Renderer>().enabled = true;
                    shuttle.GetComponent<Renderer>().enabled = true;
                    shuttle.GetComponent<Collider>().enabled = true;
                    shuttleDoorClosed.GetComponent<Renderer>().enabled = true;
                    shuttleDoorOpen.GetComponent<Renderer>().enabled = false;
                    shuttleFront.GetComponent<Renderer>().enabled = true; 
                    DoSound("shuttle_wheel", "ShuttleObject");
                    Animate("ShuttleWheel", "Interact");
                    Invoke("StopWheel", timeForLeaving - 0.01f);
                }                
                moveShuttleObject.SetTargetPosition(vShuttlePos, timeForLeaving);
                if (withNellyInside)
                {
                    MoveObject nelly = theCalls.GetNellyMover();
                    if (nelly != null)
                    {                        
                        // Nelly is kept 1.933 below the shuttle. She starts at y 2.3 - 1.933 =
                        // 0.367 and is sent to 0.41 - 1.933 = -1.523 over the same time as the
                        // shuttle, so both move together.
                        nelly.SetTargetPosition((vShuttleLeavePos - new Vector3(0.0f, 1.933f, 0.0f)), true);
                        nelly.Unsuspend();
                        nelly.SetTargetPosition((vShuttlePos - new Vector3(0.0f, 1.933f, 0.0f)), timeForLeaving);
                        nelly.Unsuspend();
                        DoResetNellysSize(0.45f);
                    }
                    GameObject protagonist = theCalls.FindProtagonist(); //FindProtagonist
                    ObjectInteractive protagonistLayer = protagonist.GetComponent<ObjectInteractive>();
                    // The "BehindNelly" layer, order 6, keeps her behind ShuttleFront, as in
                    // ParentStuff. ChangeNellysLayer later restores "NellyLayer", order 10.
                    if (protagonistLayer) {
                        protagonistLayer.SetSortingLayerName("BehindNelly");
                        protagonistLayer.SetSortingLayerOrder(6);
                    }
                    DoAnimationForObject("Downward", "Nelly");
                }
                moveShuttleObject.Unsuspend();
                // The flag is set at once, while the shuttle is still gliding, so the lever stops
                // calling it from here on.
                SetFlag("shuttleHere", true);
            }
        }
    }    

    void StopWheel()
    {
        if (theCalls == null) {
            if (persist == null) {
                persist = GameObject.FindGameObjectWithTag ("PersistentTag");
            }
            if (persist) {
                theCalls = persist.GetComponent<FunctionCalls> ();
            } 
        }
        Animate("ShuttleWheel", "Idle");
        theCalls.StopSound("ShuttleObject");
        GameObject shuttleObject = theCalls.GameObjectFind("ShuttleObject");
        if (shuttleObject != null)
        {
            FunAnimator animator = shuttleObject.GetComponent<FunAnimator>();
            if (animator != null)
            {
                animator.RepeatRepeatMove();
            }
        }
        Invoke("AfterStopWheel", 0.5f);
    }
    /// <summary>
    /// With Nelly aboard, timed from CallShuttle: the wheel stops at 1.99 s, the door opens at 2.49
    /// s and MoveHer runs at 2.99 s.
    /// </summary>
    void AfterStopWheel()
    {
        MakeInvisible("ShuttleDoorClosed", true);
        MakeVisible("ShuttleDoorOpen");
        DoSound("door_open_shuttle", "ShuttleObject");
        if (withNelly)
        {
            DoAnimationForObject("Downward", "Nelly");
            MakeVisible("Nelly");
            MakeInvisible("NellysShadow", true);
            Invoke("MoveHer", 0.5f);
        }
    }
    /// <summary>
    /// She walks to x -11.95, the shuttle's arrival x. ChangeNellysLayer is queued, so it follows
    /// that walk.
    /// </summary>
    void MoveHer() //called after some time (Invoke) in AfterStopWheel
    {
        MoveNellyToPosition (new Vector3 (-11.95f, -1.7f, 22f));
        QueueInvokeInThisObject ("ChangeNellysLayer");
    }
    /// <summary>
    /// Hides ShuttleFront and returns her to "NellyLayer", order 10. After 0.3 s it shows her
    /// shadow and walks her down to (-12.12, -3.57).
    /// </summary>
    public void ChangeNellysLayer() //called after some time (QueueInvoke)
    {
        MakeInvisible("ShuttleFront", true);
        GameObject protagonist = theCalls.FindProtagonist(); //FindProtagonist
        ObjectInteractive protagonistLayer = protagonist.GetComponent<ObjectInteractive>();
        if (protagonistLayer) {
            protagonistLayer.SetSortingLayerName("NellyLayer");
            protagonistLayer.SetSortingLayerOrder(10);
        }
        Invoke("MoveNellyToBottom", 0.3f);
    }
    void MoveNellyToBottom() //called after some time (Invoke) in ChangeNellysLayer
    {
        MakeVisible("NellysShadow");
        MoveNellyToPosition (new Vector3 (-12.12f, -3.57f, 22f));
    }
    #endregion
}
