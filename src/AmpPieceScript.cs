/*
 * Examining this object queues display string 4988, and nothing else is overridden.
 */
using UnityEngine;

public class AmpPieceScript : ObjectInteractive {

	public AmpPieceScript() {}

	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName) {
		QueueDisplayStringWithNumber(4988);
	}
}
