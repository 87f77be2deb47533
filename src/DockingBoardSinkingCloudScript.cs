/*
 * Shows display text 4602 whether the object is examined or interacted with.
 */
using UnityEngine;

public class DockingBoardSinkingCloudScript : ObjectInteractive {
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName){
		QueueDisplayStringWithNumber(4602);
	}
	
	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName){
		QueueDisplayStringWithNumber(4602);
	}


}
