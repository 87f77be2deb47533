/*
 * Drives the village room. Start rebuilds the scene from persistent flags and places the
 * protagonist according to the previous room, while Update reads the protagonist's x position
 * every frame. Passing x 7.5 pins the CameraRB rigid body and, once only, queues a gull scene;
 * walking back releases the camera. Between x -7 and 1 a countdown fires a single eating scene for
 * Anders, and below x -9 a countdown drives Eric's drinking animations or, once the jug is empty,
 * the queued DoEricDepressed sequence. startedSomething is set while these scenes run and is
 * cleared by queued or invoked callbacks.
 */
using UnityEngine;
using UnityEngine.UI;

public class GloomholmVillageBG : BackgroundClassInteractive {
	/// <summary>
	/// Flag names checked in Update; lookingUp is reset to false at every Start.
	/// </summary>
	const string talkingToAnders = "talkingToAnders";
    const string lookingUp = "lookingUp";

    /// <summary>
    /// Copied from persistent flags in Start and set true when a scene starts, so the gull and
    /// eating scenes never replay.
    /// </summary>
    private bool seenTheGulls;
    private bool seenEating;
    /// <summary>
    /// Public, so it can be set from outside as well as from the jugEmpty flag in Start; when true,
    /// the far-left branch of Update switches from drinking animations to the DoEricDepressed
    /// countdown.
    /// </summary>
    public bool jugEmpty;
	public bool ericGone;

	/// <summary>
	/// Set when snowbirdHealed is set; it keeps Eric drinking even with an empty jug, and it rules
	/// out both the ModifiedInteract variant and the depressed sequence.
	/// </summary>
	private bool backFromClearing;

    /// <summary>
    /// Edge flag for the x 7.5 boundary, so the camera is pinned or released once per crossing
    /// instead of on every frame.
    /// </summary>
    private bool stuckRight;
    /// <summary>
    /// The eating countdown runs only after spokenToAnders has been set.
    /// </summary>
    private bool andersEatingEnabled;

    private bool startedSomething;

    private MoveObject theNellyMover;

    /// <summary>
    /// Found by name on first use and then cached; both stay null if CameraRB is missing, and each
    /// use checks for that.
    /// </summary>
    private GameObject theRigidBody;
    private RBScript theRBS;

    /// <summary>
    /// Seconds left before the eating scene or the next drink animation. They count down only while
    /// the Update guards hold, so they pause rather than reset when the protagonist leaves the
    /// range.
    /// </summary>
    private float eatTimer = 10f;
    public float drinkTimer = 15f;

	void Start() {
        SetFlag(lookingUp, false);

        seenTheGulls = GetFlag("seenTheGulls");
        seenEating = GetFlag("andersSeenEating");

        theNellyMover = GetNellyMover();

        // First visit only: the visit is recorded and gullProtest is started.
        if (!GetFlag("beenGloomholmVillage")) {
            SetFlag("beenGloomholmVillage", true);
            SetFlag("gullProtest", true);
        }
        
        SetFlag("helgaWrestling", false);

        if (GetFlag("gotWill")) {
            MakeInvisible("GullB", true);
            Animate("GullA", "Alt3", false);
        }

        if (GetFlag("gotPastry")) {
            MakeInvisible("PastryObject", true);
        }

        if (GetFlag("snowbirdHealed")) {
		    backFromClearing = true;
	    }

        // With armOut, all four attachments are hidden first and at most one is shown again,
        // chosen by the hookChosen setting; any other value leaves the arm bare.
        if (GetFlag("armOut")) {
            MakeVisible("GloomholmVillage_arm");

            theCalls.MakeInvisible("GloomholmVillage_scuppermatic", true);
            theCalls.MakeInvisible("GloomholmVillage_hook", true);
		    theCalls.MakeInvisible("GloomholmVillage_grip", true);
		    theCalls.MakeInvisible("GloomholmVillage_fork", true);

            if (GetFlag("hookOnArm")) {
                string hookString = theCalls.GetSettingsString("hookChosen");
                if (hookString.Equals("Hook")) {
                    theCalls.MakeVisible("GloomholmVillage_hook");
			    }
			    else if (hookString.Equals("Scupper")) {
				    theCalls.MakeVisible("GloomholmVillage_scuppermatic");
			    }
			    else if (hookString.Equals("Grip")) {
				    theCalls.MakeVisible("GloomholmVillage_grip");
			    }
			    else if (hookString.Equals("Fork")) {
				    theCalls.MakeVisible("GloomholmVillage_fork");
                }
            }
        }

        // A gone Eric also means the dropped-jug state; knowForestPath is set again here as well
        // as in DoEricDepressed.
        if (GetFlag("ericGone")) {
            ericGone = true;
            MakeInvisible("Eric", true);
            MakeInvisible("WB1", true);
            MakeVisible("JugDropped");
            MakeInvisible("Jug", true);
            SetFlag("knowForestPath", true);
        }

        if (GetFlag("jugEmpty")) {
            jugEmpty = true;
        }

        // This runs after the ericGone block, so an empty jug shows the dropped jug even while
        // Eric is still present; after backFromClearing, Eric plays SMAlt2.
        if (jugEmpty) {
            MakeInvisible("JugDrip", true);
            MakeInvisible("Jug", true);
            MakeVisible("JugDropped");
            MakeInvisible("WB1", true);
		    if (backFromClearing) {
			    DoAnimationForObject("SMAlt2", "Eric");
		    }
        }

        if (GetFlag("andersDistracted")) {
            MakeVisible("Book");
            Animate("Anders", "SecondModifiedInteract");
        }

        SetFlag("talkingToEric", false);

        // From room 30 or 32, the protagonist is beamed to a fixed entry point and size and the
        // camera follows; any other previous room keeps the default placement.
        if (theNellyMover != null) {
            int previousRoom = theAppInfos.GetSetting("previousRoom");
            if (previousRoom==30) {
                BeamAndResetNellyToPositionWithSize( new Vector3(0.2f, -2.92f, 22), 0.32f );
                theCalls.BeamCamera(new Vector3(0.02718413f, -2.941674f, 2));
                DoAnimationForObject("Downward", "Nelly");
            }
            else if (previousRoom==32) {
                BeamAndResetNellyToPositionWithSize( new Vector3(-21.13076f, -3.977772f, 21.99f), 0.6f );
                theCalls.BeamCamera(new Vector3(-21.13076f, -3.977772f, 2));
                DoAnimationForObject("Downward", "Nelly");
            }
        }

        if (GetFlag("spokenToAnders")) {
            andersEatingEnabled = true;
        }

        // Sebastian appears, and after a 0.1 s queued wait turns RightDownward.
        DoAnimationForObject("ModifiedAppear", "Sebastian");
        QueueWait(0.1f);
        QueueAnimationWithNameForObjectName("RightDownward", "Sebastian");
    }

    public override void RoomLoad() {
        int previousRoom = theAppInfos.GetSetting("previousRoom");
        if (previousRoom==32) {
            // Arrivals from room 32 are also sent walking to x -9.88.
            MoveNellyToPosition( new Vector3(-9.88436f, -6.434796f, 21.99f) );
        }
    }

    /// <summary>
    /// Called by name through QueueInvokeInThisObject, so renaming it breaks the gull and Eric
    /// sequences.
    /// </summary>
    void DeactivateStartedSomething() {
        startedSomething = false;
    }

    public void Clear() {
        theCalls.ClearPathAndAnimations();
    }

    public override void Update() {
        base.Update();

        // Without a mover, none of the position-based logic can run.
        if (!theNellyMover) {
            return;
        }

	    float currentX = theNellyMover.GetPosition().x;

	    if (currentX > 7.5f) {
		    if (!stuckRight) {
			    stuckRight = true;
    		
			    if (theRigidBody==null) {
				    theRigidBody = theCalls.GameObjectFind("CameraRB");
			    }
    		
			    if (theRigidBody) {
				    if (theRBS==null) {
					    theRBS = theRigidBody.GetComponent<RBScript>();
				    }
				    if (theRBS) {
					    // Pins the camera body at x 13.64 and then stops it moving horizontally.
					    theRBS.MoveRBToPosition(new Vector3(13.64f, -1.72f, 2), true);
					    theRBS.DisableHorizontalMovementAfterMovement();
				    }
			    }

			    // Touch is blocked at once and again inside the queue, so input stays off through
			    // the walk, the 1.5 s wait and the RightUpward turn until the queued unblock;
			    // village dialogue 2 then starts.
			    if (!seenTheGulls) {
                    startedSomething = true;
                    Clear();            
                    theCalls.BlockTouchEvents();
                    MoveNellyToPosition(new Vector3(11.7f, -5.08f, 22f));
                    QueueBlockTouchEvent();
                    QueueWait(1.5f);
                    QueueSetFlag("seenTheGulls", true);
                    QueueAnimationForProtagonist("RightUpward");
                    QueueInvokeInThisObject("DeactivateStartedSomething");
                    QueueUnblockTouchEvent();
				    QueueDoDialogue("31: Village", 2);
				    // Set at once as well as through the queued flag, so later frames cannot queue
				    // the scene a second time before the queue reaches that flag.
				    seenTheGulls = true;
			    }
		    }
	    }
	    else {
		    if (stuckRight && currentX <= 7.5f) {
			    // On the first frame back at or below 7.5, the camera follows again with both axes
			    // enabled.
			    stuckRight = false;
    		
			    if (theRigidBody==null) {
				    theRigidBody = theCalls.GameObjectFind("CameraRB");
			    }
			    if (theRigidBody) {
				    if (theRBS==null) {
					    theRBS = theRigidBody.GetComponent<RBScript>();
				    }
				    if (theRBS) {
					    theRBS.FollowNellyAgain();
					    theRBS.EnableVerticalMovement();
					    theRBS.EnableHorizontalMovement();
				    }
			    }
		    }

            // Ambient scenes run only when no GUI mode, no held inventory item and no blocked
            // background event is active; otherwise both timers hold their value.
            if (theGui && theGui.GetActiveMode()==Gui.activeMode.Nothing && GetActiveInventory().Equals(string.Empty) && !BackgroundEventsClass.AnythingIsBlocked()) {
                // Example: with eatTimer at 10 and about 60 frames a second, the scene fires after
                // roughly 600 frames that meet every condition here.
                if (currentX<1 && currentX>-7 && (!seenEating && andersEatingEnabled) && !GetFlag(talkingToAnders) && !GetFlag(lookingUp)) {
                    if (eatTimer>0.001f) {
                        eatTimer -= Time.deltaTime;
                    }
                    else {
                        ClearPathToTakeAndAnimations();

                        // seenEating is set now, so frames during the 0.5 s Invoke delay cannot
                        // trigger Eat a second time.
                        seenEating = true;
                        eatTimer = 10f;

                        CameraController cameraController = gameObject.GetComponent<CameraController>();
                        if (cameraController) {
                            cameraController.MoveCamera(new Vector3(-2f, -1.72f, 2), 2, true);
                        }
                        BlockInputForSeconds(6f);
                        startedSomething = true;
                        Invoke("Eat", 0.5f);
                    }
                }
                else if (currentX < -9 ) {
			        // Eric keeps drinking while the jug still holds something, and always after
			        // backFromClearing.
			        if (!jugEmpty || backFromClearing) {
				        if (!GetFlag("talkingToEric")) {
					        if (drinkTimer>0.001f) {
						        drinkTimer -= Time.deltaTime;
					        }
					        else {
						        drinkTimer = 15f;
						        // The integer Random.Range excludes 4, so the result is 1, 2 or 3:
						        // ModifiedInteract has a one-in-three chance and never plays after
						        // backFromClearing.
						        int randomDrink = Random.Range(1, 4);
						        if (randomDrink == 3 && !backFromClearing) {
							        QueueAnimationWithNameForObjectName("ModifiedInteract", "Eric");
						        }
						        else {
							        QueueAnimationWithNameForObjectName("Interact", "Eric");
						        }
					        }
				        }
			        }
			        else {
				        // drinkTimer is not reset here, but DoEricDepressed sets ericGone at once,
				        // so this branch stops on the next frame.
				        if (!ericGone && !backFromClearing && !GetFlag("talkingToEric")) {
					        if (drinkTimer>0.001f) {
						        drinkTimer -= Time.deltaTime;
					        }
					        else {
						        DoEricDepressed();
					        }
				        }
			        }
                }
            }
	    }
    }

    /// <summary>
    /// Queues the walk to Eric, hides the jug drip and scupper, and plays Eric's
    /// SecondModifiedInteract with touch blocked. ericGone and its flags are set immediately rather
    /// than queued, while justDrilledHole is cleared only when the queue reaches that step.
    /// </summary>
    public void DoEricDepressed() {
	    QueueBlockTouchEvent();
	    startedSomething = true;
	    bool alreadyNellyTurned = false;
	    MoveNellyToPosition(new Vector3(-12.15f, -6.58f, 21));
	    QueueAnimationForProtagonist("LeftDownward");
	    alreadyNellyTurned = true;
	    QueueMakeInvisibleByName("JugDrip");
        QueueMakeInvisibleByName("JugScupper");
	    QueueAnimationWithNameForObjectName("SecondModifiedInteract", "Eric");
	    ericGone = true;
	    SetFlag("ericGone", true);
	    SetFlag("knowForestPath", true);
	    QueueSetFlag("justDrilledHole", false);
	    // The protagonist turns Left three seconds after Eric's animation is queued;
	    // startedSomething is cleared and touch unblocked one second after that.
	    QueueWait(3);
	    if (alreadyNellyTurned) {
		    QueueAnimationForProtagonist("Left");
	    }
	    QueueInvokeInThisObject("DeactivateStartedSomething");
	    QueueWait(1);
	    QueueUnblockTouchEvent();
    }

    /// <summary>
    /// Runs 0.5 s after the eating trigger. It persists andersSeenEating so Start does not re-arm
    /// the scene on later visits, and TurnNellyAround follows 0.3 s later.
    /// </summary>
    void Eat() {
        Animate("Anders", "Interact", false);
	    Invoke("TurnNellyAround", 0.3f);
        MakeVisible("Book");
        seenEating = true;
        SetFlag("andersSeenEating", true);
        startedSomething = false;
    }

    /// <summary>
    /// Finds Anders by name each time and calls NellyLookingDirectionTowardsThisObject on its
    /// ObjectInteractive; if the object or the component is missing, nothing happens.
    /// </summary>
    void TurnNellyAround() {
        GameObject andersGameObject = theCalls.GameObjectFind("Anders");
        if (andersGameObject) {
            ObjectInteractive objectInteractive = andersGameObject.GetComponent<ObjectInteractive>();
            if (objectInteractive) {
                objectInteractive.NellyLookingDirectionTowardsThisObject();
            }
        }
    }
}
