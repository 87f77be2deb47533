/*
 * Examine calls NellyLookingDirectionTowardsThisObject and queues a single numbered string.
 */
using UnityEngine;

public class GroatChambersChandelierScript : ObjectInteractive {
    public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName) {
        NellyLookingDirectionTowardsThisObject();
        QueueDisplayStringWithNumber(3643);
    }
}
