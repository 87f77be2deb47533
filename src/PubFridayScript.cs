/*
 * Friday's hotspot. Interacting walks Nelly to the same spot RoomFirstLoad uses, plays Friday's
 * Alt1 animation and opens dFriday_root. Label-related items get one fixed reply. The Sebastian
 * action shows three strings.
 */
using UnityEngine;
using System;

public class PubFridayScript : ObjectInteractive {

    public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName) {
        NellyLookingDirectionTowardsThisObject();
        QueueDisplayStringWithNumber(2762);
    }

    public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName) {
        MoveNellyToPosition(new Vector3(-2.49f, -4.51f, 21.99f), true);
        QueueAnimationForProtagonist("RightUpward");
        QueueAnimationWithNameForObjectName("Alt1","Friday");
        QueueWait(0.5f);
        QueueDoDialogue("dFriday_root", 1);
    }

    public override void InteractInventory(RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory) {
        // Contains("abel") matches any item name containing that text, whatever comes before it.
        // Note and Barrel Clue must match exactly.
        if(activeInventory.Contains("abel")==true || activeInventory.Equals("Note")==true || activeInventory.Equals("Barrel Clue")==true) {
            QueueDisplayStringWithNumber(4938);
        } else {
            base.InteractInventory(hit,posAName,activeInventory);
        }
    }

    public override void InteractSebastian(RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory) {
        QueueDisplayStringWithNumber(4661);
        QueueDisplayStringWithNumber(4662);
        QueueDisplayStringWithNumber(4663);
    }
}
