/*
 * Shows display text 4600 whether the object is examined or interacted with.
 */
using UnityEngine;

public class DockingBoardSlot2Script : ObjectInteractive {
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName){
		QueueDisplayStringWithNumber(4600);
	}
	
	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName){
		QueueDisplayStringWithNumber(4600);
	}


}
