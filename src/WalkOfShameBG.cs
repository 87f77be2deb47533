/*
 * Runs this room's lock puzzle and card game. Start hides the card-table props when "monoShame" is
 * set and restores Mono's pose from earlier visits. While lockVisible is true, Update shows a
 * rotation cursor over the Left and Right colliders. Each turn goes to AddLeftRight, which keeps a
 * running list and compares its tail with a fixed six-step answer; a match queues the sequence
 * that opens the lock and door, invoking OpenLock and MoveLock by name. EndLock closes the puzzle
 * unsolved, and DoGame starts the card game through timed Invoke calls: ShowGame after 2 seconds,
 * then Shuffling 4 seconds later.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class WalkOfShameBG : BackgroundClassInteractive
{
    public Texture2D rotationCursor;
    private bool switchedToRotation;
    public bool lockVisible;
    /// <summary>
    /// Turns entered so far; only ClearLeftRight empties it, so it can grow past six entries and
    /// only its last six are judged.
    /// </summary>
    List<int> leftRight = new List<int>();
    /// <summary>
    /// The answer sequence, matched in order against the newest six entries of leftRight.
    /// </summary>
    List<int> correctLeftRight = new List<int>(new int[] { 1, 0, 0, 1, 0, 0 });

    private void Start()
    {
        if (GetFlag("monoShame"))
        {
            MakeInvisible("Hombre", true);
            MakeInvisible("Mono", true);
            MakeInvisible("Cards", true);
            MakeInvisible("Table", true);
        }
        SetFlag("beenWalkOfShame", true);
        // Set at the end of the solved-lock sequence, so a return visit puts Mono back in the pose
        // that sequence left.
        if (GetFlag("monoAwakeInWOS"))
        {
            QueueAnimationWithNameForObjectName("SecondModifiedStatic", "Mono");
        }
    }

    public override void RoomLoad()
    {
        MoveNellyToPosition(new Vector3(-1.79f, -4.35f, 22f));
        QueueAnimationForProtagonist("RightUpward");
    }

    /// <summary>
    /// Closes the puzzle unsolved: sends the lock to the same place MoveLock uses, lifts the touch
    /// block and drops any partial sequence, so the next attempt starts from an empty list.
    /// </summary>
    public void EndLock()
    {
        lockVisible = false;
        QueueUnblockTouchEvent();
        GameObject lock_temp = theCalls.GameObjectFind("Lock");
        if (lock_temp != null)
        {
            MoveObject lock_mo = lock_temp.GetComponent<MoveObject>();
            if (lock_mo != null)
            {
                lock_mo.SetTargetPosition(new Vector3(-1.85f, 15f, 22f), 2.5f);
                lock_mo.Unsuspend();
            }
        }
        ClearLeftRight();
        MakeArrowInvisible();
    }

    private void MakeArrowInvisible()
    {
        MakeInvisible("backArrowLock", true);
    }

    public override void Update()
    {
        base.Update();
        // The cursor logic runs only while the lock is shown and no GUI overlay is open; otherwise
        // the else branch restores the regular cursor.
        if (lockVisible && !NCGUI.isAnyOverlayActive())
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            // A ray that hits nothing within 30 units changes nothing, so the cursor keeps its
            // current state.
            if (Physics.Raycast(ray, out hit, 30f))
            {
                if (hit.collider.name.Equals("Left") || hit.collider.name.Equals("Right"))
                {
                    // switchedToRotation stops the cursor from being set again every frame while
                    // the pointer stays over the same kind of target.
                    if (!switchedToRotation)
                    {
                        // With no active mouse pointer the texture is left alone, but the flag is
                        // still set, so the restore branch later runs once as usual.
                        if (BackgroundEventsClass.MousePointerCurrentlyActive)
                        {
                            theGui.ChangeCursorTexture(rotationCursor, new Vector2(0.5f, 0.5f));
                        }
                        switchedToRotation = true;
                    }
                }
                else
                {
                    if (switchedToRotation)
                    {
                        theGui.ChangeToRegularCursor();
                        switchedToRotation = false;
                    }
                }
            }
        }
        else
        {
            if (switchedToRotation)
            {
                theGui.ChangeToRegularCursor();
                switchedToRotation = false;
            }
        }
    }

    /// <summary>
    /// Appends one turn and reports whether the last six turns equal correctLeftRight, walking both
    /// lists backwards together. For example, with leftRight [0,1,0,0,1,0,0], i=6 compares
    /// leftRight[6] with correctLeftRight[5], down to leftRight[1] against correctLeftRight[0]; all
    /// are equal, so the leading 0 is ignored. Fewer than six entries always returns false.
    /// </summary>
    public bool AddLeftRight(int LR)
    {
        leftRight.Add(LR);
        if (leftRight.Count >= correctLeftRight.Count)
        {
            int length1 = leftRight.Count;
            for (int i = correctLeftRight.Count; i > 0; i--)
            {
                if (leftRight[length1 - 1] != correctLeftRight[i - 1])
                {
                    return false;
                }
                length1--;
            }
            // The flag is set at once, while everything after it is queued and plays in order; the
            // queued block and unblock wrap the sequence so input cannot interrupt it.
            SetFlag("changedTune", true);
            QueueBlockTouchEvent();
            QueueWait(1f);
            // Invoked by name from the queue, which is how the private OpenLock and MoveLock get
            // called.
            QueueInvokeInThisObject("OpenLock");
            QueueWait(1f);
            QueueInvokeInThisObject("MoveLock");
            QueueDisplayStringWithNumber(4067);
            QueueWait(0.5f);
            QueueMakeVisibleByName("DoorOpen");
            QueueMakeInvisibleByName("DoorClosed");
            QueueDoSoundEffect("door_metal_big_open");
            QueueWait(2f);
            QueueDisplayStringWithNumber(4631);
            QueueDisplayStringWithNumber(4632);
            QueueCrouchAnimation();
            QueueDisplayStringWithNumber(4633);
            QueueDisplayStringWithNumber(4634);
            QueueWait(0.5f);
            QueueMakeInvisibleByName("DoorOpen");
            QueueMakeVisibleByName("DoorClosed");
            QueueDoSoundEffect("door_metal_big_close");
            QueueWait(1f);
            QueueAnimationForProtagonist("Downward");
            QueueWait(1f);
            QueueDisplayStringWithNumber(4069);
            QueueWait(1f);
            QueueAnimationWithNameForObjectName("Interact", "Mono");
            QueueWait(0.2f);
            QueueAnimationWithNameForObjectName("Appear", "Mono");
            QueueSetFlag("monoAwakeInWOS", true);
            QueueUnblockTouchEvent();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Applies the same move as EndLock but leaves the turn list and touch blocking alone, since
    /// the solved sequence unblocks touch itself.
    /// </summary>
    private void MoveLock()
    {
        GameObject lock_temp = theCalls.GameObjectFind("Lock");
        if (lock_temp != null)
        {
            MoveObject lock_mo = lock_temp.GetComponent<MoveObject>();
            if (lock_mo != null)
            {
                lock_mo.SetTargetPosition(new Vector3(-1.85f, 15f, 22f), 2.5f);
                lock_mo.Unsuspend();
            }
        }
        MakeArrowInvisible();
    }

    private void OpenLock()
    {
        DoSound("plasticClick");
        GameObject lock_temp = theCalls.GameObjectFind("LockBodyContainer");
        if (lock_temp != null)
        {
            MoveObject lock_mo = lock_temp.GetComponent<MoveObject>();
            if (lock_mo != null)
            {
                // Lowers the lock body 0.4 units in y from its current position over 0.2, so the
                // move is relative and a repeat would push it lower again.
                lock_mo.SetTargetPosition(lock_mo.GetPosition() - new Vector3(0f, 0.4f, 0f), 0.2f);
                lock_mo.Unsuspend();
            }
        }
    }

    private void OpenDoor()
    {
        GameObject door_temp = theCalls.GameObjectFind("DoorOpen");
        if (door_temp != null)
        {
            MoveObject door_mo = door_temp.GetComponent<MoveObject>();
            if (door_mo != null)
            {
                door_mo.MakeVisible();
            }
        }
        door_temp = theCalls.GameObjectFind("DoorClosed");
        if (door_temp != null)
        {
            MoveObject door_mo = door_temp.GetComponent<MoveObject>();
            if (door_mo != null)
            {
                door_mo.MakeInvisible(true);
            }
        }
        DoSound("door_metal_big_open");
    }

    public void ClearLeftRight()
    {
        leftRight.Clear();
    }

    public void DoGame()
    {
        // The card game does nothing once "monoShame" is set, matching Start hiding its props.
        if (!GetFlag("monoShame"))
        {
            theCalls.BlockTouchEvents();
            Animate("Notes", "Interact");
            Animate("Barrel", "Interact");
            Animate("Mono", "Interact");
            // Invoke calls ShowGame by name after 2 seconds; ShowGame and Shuffling each block
            // touch again.
            Invoke("ShowGame", 2f);
            theCalls.DuckToSilence();
            // Once the lock has been solved and "changedTune" is set, only GoodSound is started.
            if (!GetFlag("changedTune"))
            {
                theCalls.ActivateSoundLoop("EvilSound");
            }
            theCalls.ActivateSoundLoop("GoodSound");
        }
    }

    public void ShowGame()
    {
        theCalls.BlockTouchEvents();
        // Resets "tippedAlready" for each new round.
        SetFlag("tippedAlready", false);
        Animate("Mono", "Interact");
        GameObject match_temp = theCalls.GameObjectFind("MG");
        if (match_temp != null)
        {
            MoveObject match_mo = match_temp.GetComponent<MoveObject>();
            if (match_mo != null)
            {
                // Moves "MG" to its play position over 2.5; Shuffling starts 4 seconds later.
                match_mo.SetTargetPosition(new Vector3(-4.11f, 1.68f, 22f), 2.5f);
                match_mo.Unsuspend();
            }
        }
        Invoke("Shuffling", 4f);
    }

    private void Shuffling()
    {
        theCalls.BlockTouchEvents();
        GameObject match_temp = theCalls.GameObjectFind("MGBG");
        if (match_temp != null)
        {
            WOSCardGameScript match_mo = match_temp.GetComponent<WOSCardGameScript>();
            if (match_mo != null)
            {
                // SetupGame runs before Shuffle on the "MGBG" card game script.
                match_mo.SetupGame();
                match_mo.Shuffle(true);
            }
        }
    }
}
