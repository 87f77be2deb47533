/*
 * Promenade hotspot. Examining shows string 3506 until the flag notFirstVisitQuarterMaster is set,
 * and 5013 after that. Interacting walks Nelly to a fixed spot, faces her upward and queues level
 * 12.
 */
using UnityEngine;

public class PromenadeQuartermastersStoresScript : ObjectInteractive {
    public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName) {
        NellyLookingDirectionTowardsThisObject();

        if(GetFlag("notFirstVisitQuarterMaster") == false) {
            QueueDisplayStringWithNumber(3506);
        } else {
            QueueDisplayStringWithNumber(5013);
        }
    }

    public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName) {
        MoveNellyToPosition(new Vector3(-7.09f, -0.18f, 21.99f), true);
        QueueAnimationForProtagonist("Upward");
        QueueLevelLoad(12);
    }
}
