/*
 * The lantern only shows text: one line on examining and another on interacting, with no movement.
 */
using UnityEngine;

public class CellarLanternScript : ObjectInteractive {
	
	public override void Examine( RaycastHit hit, PositionAndNameEventArgs posAName ) {
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(3791);
	}
	
	public override void Interact( RaycastHit hit, PositionAndNameEventArgs posAName ) {
		QueueDisplayStringWithNumber(3792);
	}
}
