/*
 * Examining queues strings 2796 and 2797 without turning Nelly. Interacting walks her to a fixed
 * point, faces her right and queues level 14.
 */
using UnityEngine;

public class PromenadeSpryScript : ObjectInteractive {

    public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName) {
        QueueDisplayStringWithNumber(2796);
        QueueDisplayStringWithNumber(2797);
    }

    public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName) {
        MoveNellyToPosition(new Vector3(0.08f, -3.42f, 21.99f), true);
        QueueAnimationForProtagonist("Right");
        QueueLevelLoad(14);
    }
}
