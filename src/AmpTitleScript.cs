/*
 * Examining this object queues display string 4987, and nothing else is overridden.
 */
using UnityEngine;

public class AmpTitleScript : ObjectInteractive {

	public AmpTitleScript() {}

	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName) {
		QueueDisplayStringWithNumber(4987);
	}
}
