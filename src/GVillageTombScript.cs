/*
 * Examine calls NellyLookingDirectionTowardsThisObject and queues three numbered strings, which
 * play in queue order; Interact queues a single other string without that call.
 */
using UnityEngine;

public class GVillageTombScript : ObjectInteractive {
    public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName) {
        NellyLookingDirectionTowardsThisObject();
        QueueDisplayStringWithNumber(4245);
        QueueDisplayStringWithNumber(4246);
        QueueDisplayStringWithNumber(4247);
    }

    public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName) {
        QueueDisplayStringWithNumber(4248);
    }
}
