/*
 * Handles Rackham in the workshop. Examine and Interact both set "metRackham", and Interact opens
 * his dialogue unless "rackhamBusy" is set. Giving the Gong or the Rapier sets that gift's flag
 * and checks the other, so whichever arrives second queues RackhamMakeDetector. That method sets
 * the detector flags, queues replies chosen by other story flags and hands off to ActTwoCheck.
 * RackhamGive holds the shared hand-over settings for both gifts.
 */
using System;
using UnityEngine;

public class WorkshopRackhamScript : ObjectInteractive
{
    public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
    {
        NellyLookingDirectionTowardsThisObject();
        SetFlag("metRackham", true);
        if (!GetFlag("lookingForParts"))
        {
            QueueDisplayStringWithNumber(2731);
        }
        else
        {
            QueueDisplayStringWithNumber(2732);
        }
    }

    public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
    {
        // RackhamMakeDetector sets "rackhamBusy", so once the detector is made Rackham answers
        // only with a single line.
        if (!GetFlag("rackhamBusy"))
        {
            MoveNellyToPosition(new Vector3(-2.5f, -5.420703f, 21f), true);
            QueueAnimationWithNameForObjectName("Static", "Rackham");
            QueueAnimationForProtagonist("RightDownward");
            QueueWait(1.5f);
            // Set immediately, even though the steps before it are queued.
            SetFlag("metRackham", true);
            QueueDoDialogue("dRackham_root");
        }
        else
        {
            QueueDisplayStringWithNumber(2733);
        }
    }

    public override void InteractInventory(RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory)
    {
        if (activeInventory.Equals("Gong"))
        {
            QueueBlockTouchEvent();
            QueueAnimationWithNameForObjectName("Static", "Rackham");
            QueueWait(1.5f);
            QueueDisplayStringWithNumber(2745);
            // RackhamGive only queues steps, so the hand-over plays between the lines queued
            // around it.
            RackhamGive();
            QueueDisplayStringWithNumber(2746);
            RemoveFromInventory("Gong");
            // Set at once, not queued, so a later Rapier gift sees it even before this sequence
            // finishes playing.
            SetFlag("givenGong", true);
            // The order of the gifts does not matter: if the Rapier came first, this gift
            // completes the pair and the detector is made.
            if (!GetFlag("givenSword"))
            {
                QueueDisplayStringWithNumber(2747);
                QueueWait(0.2f);
                QueueAnimationWithNameForObjectName("Interact", "Rackham");
            }
            else
            {
                // Invoked by name from the queue, so its flags change only when playback reaches
                // this step.
                QueueInvokeInThisObject("RackhamMakeDetector");
            }
            QueueUnblockTouchEvent();
        }
        else if (activeInventory.Equals("Rapier"))
        {
            QueueBlockTouchEvent();
            QueueAnimationWithNameForObjectName("Static", "Rackham");
            QueueWait(1.5f);
            QueueDisplayStringWithNumber(2748);
            RackhamGive();
            QueueDisplayStringWithNumber(2749);
            RemoveFromInventory("Rapier");
            SetFlag("givenSword", true);
            if (!GetFlag("givenGong"))
            {
                QueueDisplayStringWithNumber(2750);
                QueueWait(0.2f);
                QueueAnimationWithNameForObjectName("Interact", "Rackham");
            }
            else
            {
                QueueInvokeInThisObject("RackhamMakeDetector");
            }
            QueueUnblockTouchEvent();
        }
        else
        {
            // Any other item gets the same refusal line.
            QueueDisplayStringWithNumber(2751);
        }
    }

    /// <summary>
    /// Both gift branches use these fixed values, so changing a position or animation name here
    /// changes both hand-overs.
    /// </summary>
    public void RackhamGive()
    {
        QueueGeneralGive("Rackham", "Nelly", "Alt1", "Interact", 
                        0.3f, new Vector3(-1.92f, -5.33f, 21f), 
                        new Vector3(-2.5f, -5.420703f, 21f), 0.758f, 
                        "Right", "RightDownward");
    }

    private void RackhamMakeDetector()
    {
        QueueBlockTouchEvent();
        // These flags change as soon as the queue invokes this method, before the lines below
        // play; "rackhamBusy" blocks Interact's dialogue from then on.
        SetFlag("lookingForParts", false);
        SetFlag("rackhamBusy", true);
        SetFlag("gotDetector", true);
        SetFlag("justMadeDetector", true);
        QueueDisplayStringWithNumber(2734);
        QueueDisplayStringWithNumber(2735);
        QueueDisplayStringWithNumber(2736);
        QueueDisplayStringWithNumber(2737);
        // "learCrazy" takes priority; without it, the line depends on whether "propsWork" is set.
        if (GetFlag("learCrazy"))
        {
            QueueDisplayStringWithNumber(2738);
        }
        else if (!GetFlag("propsWork"))
        {
            QueueDisplayStringWithNumber(2739);
        }
        else
        {
            QueueDisplayStringWithNumber(2740);
        }
        if (!GetFlag("isPrivateer"))
        {
            QueueDisplayStringWithNumber(2741);
        }
        else
        {
            QueueDisplayStringWithNumber(2742);
            QueueDisplayStringWithNumber(2743);
        }
        QueueAnimationWithNameForObjectName("Interact", "Rackham");
        // The ActTwoCheck call is queued after the lines, so it runs once they have played.
        QueueInvokeInFunctionCalls("ActTwoCheck");
        QueueUnblockTouchEvent();
    }

    public override void InteractSebastian(RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory)
    {
        QueueDisplayStringWithNumber(4647);
        QueueDisplayStringWithNumber(4648);
    }
}
