/*
 * Examining turns Nelly toward this object and shows strings 3730 and 3731. Interacting shows only
 * 3732.
 */
using UnityEngine;

public class PubLampScript : ObjectInteractive {

    public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName) {
        NellyLookingDirectionTowardsThisObject();
        QueueDisplayStringWithNumber(3730);
        QueueDisplayStringWithNumber(3731);
    }

    public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName) {
        QueueDisplayStringWithNumber(3732);
    }
}
