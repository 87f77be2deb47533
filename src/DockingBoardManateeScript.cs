/*
 * Shows display text 4603 whether the object is examined or interacted with.
 */
using UnityEngine;

public class DockingBoardManateeScript : ObjectInteractive {
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName){
		QueueDisplayStringWithNumber(4603);
	}
	
	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName){
		QueueDisplayStringWithNumber(4603);
	}


}
