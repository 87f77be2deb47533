/*
 * Chain hotspot with one text line for Examine and another for Interact.
 */
using UnityEngine;

public class VanZandtOfficeChainScript : ObjectInteractive
{
	public override void Examine (RaycastHit hit, PositionAndNameEventArgs posAName) {
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(4808);
	}
	
	public override void Interact (RaycastHit hit, PositionAndNameEventArgs posAName) {
		QueueDisplayStringWithNumber(5029);
	}
}
