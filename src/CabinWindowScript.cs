/*
 * Examining and interacting each queue one fixed message, with no movement and no turn toward the
 * window.
 */
using UnityEngine;

public class CabinWindowScript : ObjectInteractive {

	public CabinWindowScript() {}

	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName) {
        QueueDisplayStringWithNumber(3278);
	}

	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName) {
        QueueDisplayStringWithNumber(3277);
    }
}
