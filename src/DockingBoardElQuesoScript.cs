using UnityEngine;

// a script attached to the el queso Board.
public class DockingBoardElQuesoScript : ObjectInteractive {
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName){
		QueueDisplayStringWithNumber(4605);
	}
	
	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName){
		QueueDisplayStringWithNumber(4605);
	}


}
