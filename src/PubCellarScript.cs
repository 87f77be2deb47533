/*
 * Trapdoor to the cellar. Examining adds string 3722 when pubCellarOpen is set. Interacting either
 * refuses or opens the trapdoor and descends to level 19.
 */
using UnityEngine;

public class PubCellarScript : ObjectInteractive {

    public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName) {
        NellyLookingDirectionTowardsThisObject();
        QueueDisplayStringWithNumber(3721);
        if(GetFlag("pubCellarOpen") == true) {
            QueueDisplayStringWithNumber(3722);
        }
    }

    public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName) {
        // labelSolved takes priority: even with the cellar open, a solved label only shows 3724.
        // The descent needs pubCellarOpen true and labelSolved false.
        if(GetFlag("pubCellarOpen") == false && GetFlag("labelSolved") == false) {
            QueueDisplayStringWithNumber(3723);
        } else if(GetFlag("labelSolved") == true) {
            QueueDisplayStringWithNumber(3724);
        } else {
            // The opening animation plays only once. didPubOpenTrapdoor also lets PubBG show the
            // trapdoor open on later loads.
            if(GetFlag("didPubOpenTrapdoor") == false) {
                theCalls.ActivateWalkwayGroup("WalkwayTrapdoor");
                MoveNellyToPosition(new Vector3(-5.554548f, -3.732072f, 21.50f), true);
                QueueBlockTouchEvent();
                QueueAnimationForProtagonist("Downward");
                QueueHalflongCrouchAnimation();
                QueueDoSoundEffect("door_open_shuttle");
                QueueMakeVisibleByName("TrapdoorOpen");
                QueueMakeInvisibleByName("TrapdoorClosed");
                QueueSetFlag("didPubOpenTrapdoor", true);
                QueueWait(0.9f);
            }

            MakeVisible("WB3");
            MoveNellyToExactPositionAndSize(new Vector3(-6.29f, -5.44f, 21.50f), 0.9f);
            QueueLevelLoad(19);
        }
    }
}
