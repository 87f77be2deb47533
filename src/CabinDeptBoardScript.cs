/*
 * Interaction depends on clearedMess and knowsRightShip. Before the mess is cleared, it queues a
 * message. After clearing but before knowsRightShip, it blocks touches, removes Boards and loads
 * level 35. After both, it queues another message. Using the Boards item does that same load
 * whatever the flags are, and any other item gets a fixed message.
 */
using UnityEngine;

public class CabinDeptBoardScript : ObjectInteractive {

	public CabinDeptBoardScript() {}

	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName) {
		// Before knowsRightShip one message is shown; after it, the protagonist turns toward the
		// board and two messages are shown.
		if (!GetFlag("knowsRightShip")) {
			QueueDisplayStringWithNumber(3279);
		} else {
			NellyLookingDirectionTowardsThisObject();
			QueueDisplayStringWithNumber(3280);
			QueueDisplayStringWithNumber(3281);
		}
	}

	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName) {
		bool cleared=GetFlag("clearedMess");
		if (!cleared ) {
			NellyLookingDirectionTowardsThisObject();
			QueueDisplayStringWithNumber(3282);
		} else if (cleared && !GetFlag("knowsRightShip")) {

			QueueBlockTouchEvent();
			NellyLookingDirectionTowardsThisObject();
			RemoveFromInventory("Boards");
             QueueLevelLoad(35);
		} else {
            QueueDisplayStringWithNumber(3283);
		}
	}

	public override void InteractInventory(RaycastHit hit, PositionAndNameEventArgs posAName,
										   string activeInventory) {

		// notice this looks nearly like above
		if (activeInventory.Equals("Boards")) {

			QueueBlockTouchEvent();
			NellyLookingDirectionTowardsThisObject();
			RemoveFromInventory("Boards");
			QueueLevelLoad(35);
		} else {
			QueueDisplayStringWithNumber(3284);
		}
	}
}
