/*
 * Examining turns Nelly toward this object and shows string 3514. Interacting only shows string
 * 3515, with no walk or level change.
 */
using UnityEngine;

public class PromenadeShingleScript : ObjectInteractive {

    public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName) {
        NellyLookingDirectionTowardsThisObject();
        QueueDisplayStringWithNumber(3514);
    }

    public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName) {
        QueueDisplayStringWithNumber(3515);
    }
}
