/*
 * Promenade hotspot. Examining turns Nelly toward it and shows string 3505. Interacting walks her
 * to a fixed point and then queues level 17.
 */
using UnityEngine;

public class PromenadeShantyTownScript : ObjectInteractive {

    public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName) {
        NellyLookingDirectionTowardsThisObject();
        QueueDisplayStringWithNumber(3505);
    }

    public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName) {
        MoveNellyToPosition(new Vector3(-7.6f, -5.2f, 21.99f), true);
        QueueLevelLoad(17);
    }
}
