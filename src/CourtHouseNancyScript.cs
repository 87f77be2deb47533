/*
 * Gives Nancy fixed responses. Examining and interacting turn Nelly towards her and show one line
 * each, and every item used on her gets the same single line.
 */
using UnityEngine;

public class CourtHouseNancyScript : ObjectInteractive
{
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName) {
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(2848);
	}
	
	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName) {
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(2849);
	}
	
	public override void InteractInventory(RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory) {
		QueueDisplayStringWithNumber(2873);
	}
}
