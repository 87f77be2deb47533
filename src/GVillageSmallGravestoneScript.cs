/*
 * Examine calls NellyLookingDirectionTowardsThisObject, queues two numbered strings, sets
 * smallGravestoneRead and then runs CheckAllGravestones; Interact only queues two other strings.
 */
using UnityEngine;

public class GVillageSmallGravestoneScript : ObjectInteractive {
    public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName) {
        NellyLookingDirectionTowardsThisObject();
        QueueDisplayStringWithNumber(4235);
        QueueDisplayStringWithNumber(4236);
        // The flag is set before CheckAllGravestones runs, so any read of it in that call already
        // sees true.
        SetFlag("smallGravestoneRead", true);
        CheckAllGravestones();
    }

    public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName) {
        QueueDisplayStringWithNumber(4237);
        QueueDisplayStringWithNumber(4238);
    }
}
