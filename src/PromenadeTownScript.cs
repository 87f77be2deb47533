/*
 * Examining turns Nelly toward this object and shows string 3518. Interacting shows string 4993
 * and does nothing else.
 */
using UnityEngine;

public class PromenadeTownScript : ObjectInteractive {

    public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName) {
        NellyLookingDirectionTowardsThisObject();
        QueueDisplayStringWithNumber(3518);
    }

    public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName) {
        QueueDisplayStringWithNumber(4993);
    }
}
