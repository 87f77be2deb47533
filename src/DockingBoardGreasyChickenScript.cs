/*
 * Shows display text 4599 whether the object is examined or interacted with.
 */
using UnityEngine;

public class DockingBoardGreasyChickenScript : ObjectInteractive {
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName){
		QueueDisplayStringWithNumber(4599);
	}
	
	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName){
		QueueDisplayStringWithNumber(4599);
	}


}
