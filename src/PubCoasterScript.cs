/*
 * Coaster on the mast. Before the label is solved, interacting only shows a failed reach and Nelly
 * stepping back. After that, she collects CoasterMain and the coaster is hidden, with
 * mainCoasterCollected letting PubBG keep it hidden. Using the floor Coaster item on it plays its
 * own exchange, and other items fall back to the base handling.
 */
using UnityEngine;
using System;

public class PubCoasterScript : ObjectInteractive {

    public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName) {
        NellyLookingDirectionTowardsThisObject();
        QueueDisplayStringWithNumber(3737);
        QueueAnimationForProtagonist("Downward");
        QueueDisplayStringWithNumber(3738);
        // ShowD is invoked through the queue, so the close-up opens after both strings.
        QueueInvokeInThisObject("ShowD");
    }

    private void ShowD() {
        NCGUI.LoadAndShowOverlayFromResources("Closeup Coaster Dreadnought", null);
    }

    public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName) {
        // labelSolved is read at click time, not when the queued actions run.
        if(GetFlag("labelSolved") == false) {
            MoveNellyToPosition(new Vector3(-2.761517f, -5.15f, 21.50f), true);
            QueueBlockTouchEvent();
            QueueAnimationForProtagonist("Left");
            QueueDisplayStringWithNumber(3739);

            QueueDoStepBackwardsToPositionWithSize(new Vector3(-1.27f, -5.15f, 21.99f), 1.05f, 0.5f);
            QueueWait(0.1f);
            QueueAnimationForProtagonist("RightUpward");
            QueueWait(0.5f);
            QueueDisplayStringWithNumber(3740);
            QueueUnblockTouchEvent();
        } else {
            MoveNellyToPosition(new Vector3(-2.761517f, -4.292711f, 21.50f), true);
            QueueBlockTouchEvent();
            QueueAnimationForProtagonist("LeftDownward");
            QueueDisplayStringWithNumber(3741);
            QueueDisplayStringWithNumber(3742);
            QueueAnimationForProtagonist("Left");
            QueueHalflongInteractAnimation();
            QueuePlop();

            // Unlike the flag change and the hiding after it, collecting is not queued. It happens
            // when the player clicks.
            CollectToInventory("CoasterMain");
            QueueSetFlag("mainCoasterCollected", true);
            QueueMakeInvisibleByName("Coaster Mast");
            
            QueueWait(0.2f);
            QueueAnimationForProtagonist("LeftDownward");
            QueueUnblockTouchEvent();
        }
    }
    public override void InteractInventory(RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory) {
        // Only the exact name Coaster matches. CoasterMain and every other item go to
        // base.InteractInventory, and nothing is used up here.
        if(activeInventory.Equals("Coaster")) {
            MoveNellyToPosition(new Vector3(-2.761517f, -4.292711f, 21.50f), true);
            QueueBlockTouchEvent();
            QueueAnimationForProtagonist("LeftDownward");
            QueueDisplayStringWithNumber(4866);
            QueueHalflongInteractAnimation();
            QueueDisplayStringWithNumber(4867);
            QueueWait(0.1f);
            QueueAnimationForProtagonist("Downward");
            QueueWait(0.1f);
            QueueDisplayStringWithNumber(4868);
            QueueDisplayStringWithNumber(4869);
            QueueDisplayStringWithNumber(4870);
            QueueUnblockTouchEvent();
        } else {
            base.InteractInventory(hit,posAName,activeInventory);
        }
    }
}
