/*
 * Examining turns Nelly toward this object and shows string 3507. Interacting shows only string
 * 3508 and moves nothing.
 */
using UnityEngine;

public class PromenadeTelescopeScript : ObjectInteractive {

    public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName) {
        NellyLookingDirectionTowardsThisObject();
        QueueDisplayStringWithNumber(3507);
    }

    public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName) {
        QueueDisplayStringWithNumber(3508);
    }
}
