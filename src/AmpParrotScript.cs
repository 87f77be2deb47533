/*
 * Examining this object queues display string 4989, and nothing else is overridden.
 */
using UnityEngine;

public class AmpParrotScript : ObjectInteractive {

	public AmpParrotScript() {}

	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName) {
		QueueDisplayStringWithNumber(4989);
	}
}
