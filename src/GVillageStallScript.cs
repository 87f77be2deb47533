/*
 * Examine calls NellyLookingDirectionTowardsThisObject and queues one numbered string; Interact
 * queues a different string without that call.
 */
using UnityEngine;

public class GVillageStallScript : ObjectInteractive {
    public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName) {
        NellyLookingDirectionTowardsThisObject();
        QueueDisplayStringWithNumber(4222);
    }

    public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName) {
        QueueDisplayStringWithNumber(4223);
    }
}
