/*
 * Examining shows strings 3726 and 3727, and interacting shows 3728 and 3729. Nelly is neither
 * turned nor moved.
 */
using UnityEngine;

public class PubBlunderScript : ObjectInteractive {

    public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName) {
        QueueDisplayStringWithNumber(3726);
        QueueDisplayStringWithNumber(3727);
    }

    public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName) {
        QueueDisplayStringWithNumber(3728);
        QueueDisplayStringWithNumber(3729);
    }
}
