/*
 * Examining shows string 3509 until the flag beenVZOffice is set, and 5014 after that. Interacting
 * walks Nelly to a fixed spot, faces her upward and queues level 13.
 */
using UnityEngine;

public class PromenadeZandtScript : ObjectInteractive {

    public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName) {
        NellyLookingDirectionTowardsThisObject();

        if(GetFlag("beenVZOffice") == false) {
            QueueDisplayStringWithNumber(3509);
        } else {
            QueueDisplayStringWithNumber(5014);
        }
    }

    public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName) {
        MoveNellyToPosition(new Vector3(-4.493345f, 1.470131f, 21.99f), true);
        QueueAnimationForProtagonist("Upward");
        QueueLevelLoad(13);
    }
}
