/*
 * Lowman's hotspot, driven by the flags lowmanDrunk and knowsLowman. While he is drunk, examining
 * and interacting differ by whether Nelly knows him. Once he is sober, interacting opens
 * dLowman_root. Using the Sober item while he is known plays the hand-over, removes the item, and
 * switches lowmanDrunk off and lowmanSoberedUp on. PubBG reads those flags to change his idle
 * animation.
 */
using UnityEngine;

public class PubLowmanScript : ObjectInteractive {

    public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName) {
        NellyLookingDirectionTowardsThisObject();

        // The drunk-and-known case must be tested before plain drunk. Drunk but unknown further
        // depends on learInvestigateLowman. Not drunk gives 2884 whatever knowsLowman is.
        if(GetFlag("lowmanDrunk") == true && GetFlag("knowsLowman") == true) {
            QueueDisplayStringWithNumber(2878);
            QueueDisplayStringWithNumber(2879);
            QueueDisplayStringWithNumber(2880);
            QueueAnimationForProtagonist("Downward");
            QueueWait(0.2f);
            QueueDisplayStringWithNumber(4996);
        } else if(GetFlag("lowmanDrunk") == true) {
            if(GetFlag("learInvestigateLowman") == true) {
                QueueDisplayStringWithNumber(2881);
                QueueDisplayStringWithNumber(2882);
            } else {
                QueueDisplayStringWithNumber(2883);
            }

        } else if(GetFlag("lowmanDrunk") == false) {
            QueueDisplayStringWithNumber(2884);
        }
    }

    public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName) {
        // Every branch below runs after this same walk to the spot beside Lowman.
        MoveNellyToPosition(new Vector3(4.6f, -5.45f, 21f), true);
        QueueAnimationForProtagonist("Right");
        
        // Drunk and known: a monologue with touch blocked. Drunk and unknown: two strings. Sober:
        // string 2896 and then the dialogue.
        if(GetFlag("lowmanDrunk") == true && GetFlag("knowsLowman") == true) {
            QueueBlockTouchEvent();
            QueueDisplayStringWithNumber(2885);
            QueueWait(1.0f);
            QueueDisplayStringWithNumber(2886);
            QueueDisplayStringWithNumber(2887);
            QueueDisplayStringWithNumber(2888);
            QueueDisplayStringWithNumber(2889);
            QueueWait(0.1f);
            QueueAnimationForProtagonist("LeftUpward");
            QueueWait(0.5f);
            QueueDisplayStringWithNumber(2890);
            QueueAnimationForProtagonist("Right");
            QueueWait(0.5f);
            QueueDisplayStringWithNumber(2891);
            QueueDisplayStringWithNumber(2892);
            QueueDisplayStringWithNumber(2893);
            QueueUnblockTouchEvent();
        } else if(GetFlag("lowmanDrunk") == true) {
            QueueDisplayStringWithNumber(2894);
            QueueWait(1.0f);
            QueueDisplayStringWithNumber(2895);
        } else {
            QueueDisplayStringWithNumber(2896);
            QueueDoDialogue("dLowman_root", 1);
        }
    }

    public override void InteractInventory(RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory) {
        // Once Lowman is sober, every item gets string 2908, Sober included.
        if(GetFlag("lowmanDrunk") == true) {
            if(activeInventory.Equals("Sober")) {
                // Using Sober before knowsLowman is set gives only 2903 and 2904, and the item is
                // kept.
                if(GetFlag("knowsLowman") == true) {
                    MoveNellyToPosition(new Vector3(4.6f, -5.45f, 21f), true);
                    QueueBlockTouchEvent();
                    QueueAnimationWithNameForObjectName("MAlt1", "Lowman");
                    QueueAnimationForProtagonist("Right");
                    QueueDisplayStringWithNumber(2897);
                    QueueDisplayStringWithNumber(2898);
                    QueueAnimationWithNameForObjectName("MAlt2", "Lowman");
                    QueueWait(0.21f);
                    QueueDisplayStringWithNumber(2899);

                    MoveNellyToPosition(new Vector3(4.6f, -5.45f, 21f));
                    QueueAnimationForProtagonist("Right");
                    theCalls.QueueWait(0.2f);
                    theCalls.QueueAnimationWithNameForObjectName("Interact", "Lowman");
                    theCalls.QueueWait(1.05f);
                    QueueAnimationForProtagonist("DisplayItem");
                    QueueWait(0.5f);
                    QueueAnimationForProtagonist("Idle");
                    QueueWait(0.5f);
                    QueueDisplayStringWithNumber(2900);
                    QueueDisplayStringWithNumber(2901);
                    QueueDisplayStringWithNumber(2902);
                    // Removing the item and both flag changes are queued, so they happen after the
                    // strings above rather than at click time. The dialogue opens only after touch
                    // is released.
                    theCalls.QueueRemoveFromInventory("Sober");
                    QueueSetFlag("lowmanDrunk", false);
                    QueueSetFlag("lowmanSoberedUp", true);
                    QueueUnblockTouchEvent();
                    QueueDoDialogue("dLowman_root");
                } else {
                    QueueDisplayStringWithNumber(2903);
                    QueueDisplayStringWithNumber(2904);
                }
            } else if(activeInventory.Equals("Cinnamon") ||
                activeInventory.Equals("Cocoa") ||
                activeInventory.Equals("Hemp") ||
                activeInventory.Equals("Frappe")) {
                // Cinnamon, Cocoa, Hemp and Frappe share this reply. Whisky gets 2906, and any
                // other item gets 2907.
                QueueDisplayStringWithNumber(2905);
            } else if(activeInventory.Equals("Whisky")) {
                QueueDisplayStringWithNumber(2906);
            } else {
                QueueDisplayStringWithNumber(2907);
            }
        } else {
            QueueDisplayStringWithNumber(2908);
        }
    }

    /// <summary>
    /// The Sebastian remark depends only on lowmanDrunk.
    /// </summary>
    public override void InteractSebastian(RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory) {
        if(GetFlag("lowmanDrunk") == true) {
            QueueDisplayStringWithNumber(4688);
            QueueDisplayStringWithNumber(4689);
        } else {
            QueueDisplayStringWithNumber(4690);
            QueueDisplayStringWithNumber(4691);
        }
    }
}
