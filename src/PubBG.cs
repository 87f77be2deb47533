/*
 * Background controller for the pub scene. Start reads the saved flags once to place Nelly at the
 * entrance she used and to set up Lowman, the trapdoor, Rehab, Lucas and both coasters. It records
 * pending scripted sequences in private fields, which RoomLoad and RoomFirstLoad then queue
 * through the shared action queue. Update plays an idle animation on Rehab on a timer.
 * LowmanAboutPicture, ShowFrame and AfterLocket form a chain: the queued talk invokes ShowFrame,
 * and the overlay shown there closes into AfterLocket, which resumes the Lowman dialogue.
 */
using UnityEngine;

public class PubBG : BackgroundClassInteractive {

    /// <summary>
    /// Seconds until Rehab's next idle animation. The first one plays after 10 s, later ones every
    /// 20 s.
    /// </summary>
    private float rehabTimer = 10.0f;
    /// <summary>
    /// Set when Nelly arrives from room 17 on a later visit, so that RoomLoad walks her in from the
    /// door.
    /// </summary>
    private bool move = false;
    /// <summary>
    /// Set by Start when the label is solved and the cellar was left open, so that RoomLoad plays
    /// Friday's sequence with strings 3710–3712 and 2775.
    /// </summary>
    private bool tellNellyGreat = false;
    /// <summary>
    /// Mirrors the labelSolved flag for the trapdoor check later in Start.
    /// </summary>
    private bool solved = false;

    /// <summary>
    /// True only on the visit where the camera was beamed to Lowman. RoomLoad uses it to pan back
    /// to camPos.
    /// </summary>
    private bool lowmanView = false;
    /// <summary>
    /// Camera position saved before the Lowman close-up and restored by RoomLoad.
    /// </summary>
    private Vector3 camPos;

    void Start() {
        // Coming from room 17 places Nelly at the door at scale 0.45. Any other previous room puts
        // her at the floor spot at scale 0.97. On a first visit the walk-in is queued by
        // RoomFirstLoad instead, so move stays false.
        if(theAppInfos.GetSetting("previousRoom") == 17) {
            BeamAndResetNellyToPositionWithSize(new Vector3(-8.055818f, -0.7723545f, 21.99f), 0.45f);
            if(GetFlag("beenPub") == true) {
                move = true;
            }
        } else {
            BeamAndResetNellyToPositionWithSize(new Vector3(-2.49f, -4.51f, 21.99f), 0.97f);
        }

        // Once Lowman is known, his hotspot is renamed with id 747. The first such visit also
        // beams the camera to him and sets lowmanSeen, so the close-up plays only once.
        if(GetFlag("knowsLowman") == true) {
            GameObject theHaitianLowman = theCalls.GameObjectFind("Lowman");
            if(theHaitianLowman != null) {
                ObjectInteractive theOI = theHaitianLowman.GetComponent<ObjectInteractive>();
                if(theOI != null) {
                    theOI.RenameObject(747);
                }
            }
            if(GetFlag("lowmanSeen") == false) {
                SetFlag("lowmanSeen", true);

                // Saved before the beam so that RoomLoad can queue the pan back to this exact
                // position.
                camPos = Camera.main.transform.position;
                theCalls.BeamCamera(new Vector3(2.4817f, -0.1809559f, 2.0f));
                theCalls.QueueMoveCamera(new Vector3(2.4817f, -0.1809559f, 2.0f), 3.0f);
                lowmanView = true;

                // Touch events stay blocked from here on. RoomLoad queues the matching unblock
                // after the pan back.
                theCalls.BlockTouchEvents();
            }
        } else {
            MakeInvisible("Lowman", true);
        }

        // Sober and not drunk again: Lowman plays ModifiedIdle instead of his default animation.
        if(GetFlag("lowmanSoberedUp") == true && GetFlag("lowmanDrunk") == false) {
            GameObject lowmanObject = theCalls.GameObjectFind("Lowman");
            if(lowmanObject != null) {
                theCalls.ChangeAnimationOfObject("ModifiedIdle", lowmanObject, false);
            }
        }

        // A solved label shows Rehab's Alt1 animation and enables the trapdoor case below.
        if(GetFlag("labelSolved") == true) {
            solved = true;
            DoAnimationForObject("Alt1", "Rehab");
        }

        // With the cellar open, the label solved and nellyToldGreat unset, this closes the
        // trapdoor, turns Nelly, takes Barrel Clue and Note, and leaves tellNellyGreat for
        // RoomLoad. Setting nellyToldGreat keeps this to a single time. Otherwise, if Nelly opened
        // the trapdoor herself, it is shown open and its walkway is enabled.
        if(GetFlag("pubCellarOpen") == true) {
            if(solved == true && GetFlag("nellyToldGreat") == false) {
                QueueAnimationForProtagonist("UpwardRight");
                SetFlag("pubCellarOpen", false);
                MakeVisible("TrapdoorClosed");
                MakeInvisible("TrapDoorOpen", true);
                SetFlag("nellyToldGreat", true);
                RemoveFromInventory("Barrel Clue");
                RemoveFromInventory("Note");
                tellNellyGreat = true;
            } else if(GetFlag("didPubOpenTrapdoor") == true) {
                MakeInvisible("TrapdoorClosed", true);
                MakeVisible("TrapdoorOpen");
                ActivateWalkwayGroup("WalkwayTrapdoor");
            }
        }
        // Removed characters and collected coasters are hidden again on every load, based on their
        // flags.
        if(GetFlag("lucasInvisible") == true) {
            MakeInvisible("Lucas(backer)", true);
        }

        if(GetFlag("floorCoasterCollected") == true) {
            MakeInvisible("Coaster Floor", true);
        }
        if(GetFlag("mainCoasterCollected") == true) {
            MakeInvisible("Coaster Mast", true);
        }
    }

    /// <summary>
    /// Does nothing until beenPub is set. The walk-in and Friday's sequence can both be queued. The
    /// camera pan back is skipped whenever Friday's sequence plays, because of the else branch.
    /// </summary>
    public override void RoomLoad() {
        if(GetFlag("beenPub") == true) {
            if(move == true) {
                // Touch is blocked around the walk so that no click can redirect Nelly mid-walk.
                QueueBlockTouchEvent();
                MoveNellyToPosition(new Vector3(-2.49f, -4.51f, 21.99f));
                QueueUnblockTouchEvent();
            }

            if(tellNellyGreat == true) {
                QueueBlockTouchEvent();
                QueueAnimationWithNameForObjectName("Alt1", "Friday");
                QueueWait(0.1f);
                QueueAnimationWithNameForObjectName("SecondModifiedIdle", "Friday");
                QueueWait(1.0f);
                QueueDisplayStringWithNumber(3710);
                QueueWait(0.2f);
                QueueAnimationWithNameForObjectName("ModifiedIdle", "Friday");
                QueueWait(0.3f);
                QueueDisplayStringWithNumber(3711);
                QueueDisplayStringWithNumber(3712);
                QueueDisplayStringWithNumber(2775);
                QueueWait(0.3f);
                QueueAnimationWithNameForObjectName("Alt2", "Friday");
                QueueUnblockTouchEvent();
            } else if(lowmanView == true) {
                QueueBlockTouchEvent();
                QueueWait(3.2f);
                QueueMoveCamera(camPos, 3.0f);
                QueueUnblockTouchEvent();
            }
        }
    }

    /// <summary>
    /// First-visit scene. It marks Lowman drunk, walks Nelly in and plays the exchange with Rehab
    /// and Friday.
    /// </summary>
    public override void RoomFirstLoad() {
        SetFlag("lowmanDrunk", true);
        QueueBlockTouchEvent();
        MoveNellyToPosition(new Vector3(-2.49f, -4.51f, 21.99f));
        QueueAnimationForProtagonist("RightUpward");
        QueueDisplayStringWithNumber(3713);
        QueueWait(0.5f);
        QueueDisplayStringWithNumber(3714);
        QueueAnimationWithNameForObjectName("ModifiedInteract", "Rehab");
        QueueWait(1.0f);
        QueueDisplayStringWithNumber(3715);
        QueueAnimationForProtagonist("RightUpward");
        QueueAnimationWithNameForObjectName("Alt1", "Friday");
        QueueWait(0.1f);
        QueueAnimationWithNameForObjectName("SecondModifiedIdle", "Friday");
        QueueDisplayStringWithNumber(3716);
        QueueDisplayStringWithNumber(3717);
        QueueWait(0.5f);
        QueueAnimationWithNameForObjectName("ModifiedIdle", "Friday");
        QueueWait(0.3f);
        QueueAnimationWithNameForObjectName("Alt2", "Friday");
        // beenPub is set through the queue, so it turns true only when the sequence reaches this
        // step.
        QueueSetFlag("beenPub", true);
        QueueUnblockTouchEvent();
    }

    /// <summary>
    /// Example: with rehabTimer at 10, about 10 s of idle frames take it to 0 or below. The next
    /// frame then plays SecondModifiedInteract and resets the timer to 20.
    /// </summary>
    public override void Update() {
        base.Update();
        // The countdown pauses whenever the GUI reports any active mode other than Nothing.
        if(theGui && theGui.GetActiveMode() == Gui.activeMode.Nothing) {
            if(rehabTimer > 0.0f) {
                rehabTimer -= Time.deltaTime;
            } else {
                rehabTimer = 20.0f;
                DoAnimationForObject("SecondModifiedInteract", "Rehab");
            }
        }
    }
    /// <summary>
    /// Queued talk about the picture. It sets learFlickerby, walks Nelly to Lowman, plays a long
    /// interaction, steps her back and shows strings 1477–1481.
    /// </summary>
    public void LowmanAboutPicture() {
        QueueBlockTouchEvent();
        QueueSetFlag("learFlickerby", true);
        QueueDisplayStringWithNumber(1476);
        MoveNellyToPosition(new Vector3(5.2f, -5.45f, 21.0f));
        QueueAnimationForProtagonist("RightDownward");
        QueueWait(0.1f);
        QueueAnimationForProtagonist("LongInteract");
        QueueWait(1.5f);
        QueueAnimationForProtagonist("LongInteractEnd");
        QueueWait(0.3f);
        QueueDoStepBackwardsToPositionWithSize(new Vector3(4.16f, -5.44f, 21.0f), 1.09f, 0.2f);
        QueueWait(0.1f);
        QueueDisplayStringWithNumber(1477);
        QueueDisplayStringWithNumber(1478);
        QueueDisplayStringWithNumber(1479);
        QueueDisplayStringWithNumber(1480);
        QueueDisplayStringWithNumber(1481);

        // This inventory check runs when the queue is built, not when the queue reaches it. With a
        // frame held, touch stays blocked so that ShowFrame and AfterLocket can release it.
        if(ObjectIsInInventory("Frame") == true || ObjectIsInInventory("Frame wrapped") == true) {
            QueueDisplayStringWithNumber(1482);
            QueueInvokeInThisObject("ShowFrame");
        } else {
            QueueUnblockTouchEvent();
            QueueDoDialogue("dLowman_root");
        }
    }

    /// <summary>
    /// Shows the overlay that matches the frame item held, with AfterLocket as its completion
    /// callback. If both items are held, Frame wins.
    /// </summary>
    public void ShowFrame() {
        NCGUI.OverlayCallback overlayCompleteCallback = new NCGUI.OverlayCallback(AfterLocket);
        if(ObjectIsInInventory("Frame") == true) {
            NCGUI.LoadAndShowOverlayFromResources("FlickerbyFrameOverlay", overlayCompleteCallback);
        } else if(ObjectIsInInventory("Frame wrapped") == true) {
            NCGUI.LoadAndShowOverlayFromResources("FlickerbyFrameWrappedOverlay", overlayCompleteCallback);
        } else {
            // No frame held any more: AfterLocket runs at once, so touch is still unblocked and
            // the dialogue still opens.
            AfterLocket();
        }
    }

    /// <summary>
    /// Common ending for both branches of LowmanAboutPicture. It releases the touch block and
    /// returns to dLowman_root.
    /// </summary>
    public void AfterLocket() {
        QueueUnblockTouchEvent();
        QueueDoDialogue("dLowman_root");
    }
}
