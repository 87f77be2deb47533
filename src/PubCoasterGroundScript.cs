/*
 * Coaster lying on the pub floor. Examining shows string 3743 and then a close-up overlay through
 * the queue. Interacting crouches to pick it up, hides it and sets floorCoasterCollected, which
 * PubBG uses to keep it hidden on later loads.
 */
using UnityEngine;

public class PubCoasterGroundScript : ObjectInteractive {

    public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName) {
        NellyLookingDirectionTowardsThisObject();
        QueueDisplayStringWithNumber(3743);
        QueueInvokeInThisObject("ShowTug");
    }

    private void ShowTug() {
        NCGUI.LoadAndShowOverlayFromResources("Closeup Coaster Tug", null);
    }

    public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName) {
        MoveNellyToPosition(new Vector3(-0.56f, -5.09f, 21.5f), true);
        QueueBlockTouchEvent();
        QueueAnimationForProtagonist("RightDownward");
        QueueDisplayStringWithNumber(3744);
        QueueHalflongCrouchAnimation();
        QueuePlop();

        // The item is added at click time, not through the queue, and is skipped when a Coaster is
        // already held.
        if(ObjectIsInInventory("Coaster")==false) {
            CollectToInventory("Coaster");
        }

        QueueMakeInvisibleByName("Coaster Floor");
        QueueSetFlag("floorCoasterCollected", true);
        QueueWait(1.0f);

        // The reply depends on the mast coaster: strings 3745 and 3746 if it is still there, 2590
        // if it was already taken.
        if(GetFlag("mainCoasterCollected") == false) {
            QueueDisplayStringWithNumber(3745);
            QueueDisplayStringWithNumber(3746);
        } else {
            QueueDisplayStringWithNumber(2590);
        }
        QueueUnblockTouchEvent();
    }
}
