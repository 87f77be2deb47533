/*
 * Shows display text 4604 whether the object is examined or interacted with.
 */
using UnityEngine;

public class DockingBoardSlot6Script : ObjectInteractive {
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName){
		QueueDisplayStringWithNumber(4604);
	}
	
	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName){
		QueueDisplayStringWithNumber(4604);
	}


}
