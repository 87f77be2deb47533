/*
 * Examine calls NellyLookingDirectionTowardsThisObject and queues one numbered string; Interact
 * queues another string directly.
 */
using UnityEngine;

public class GroatChambersChaiseScript : ObjectInteractive {
    public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName) {
        NellyLookingDirectionTowardsThisObject();
        QueueDisplayStringWithNumber(3638);
    }

    public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName) {
        QueueDisplayStringWithNumber(3639);
    }
}
