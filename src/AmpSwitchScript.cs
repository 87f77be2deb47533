/*
 * Handles the switch. The first use always queues a one-off message, and what happens next depends
 * on flags. When vanZandtDistracted is set and gameWinnable is not, touches are blocked, DeviceCU
 * slides to a fixed spot over 2 seconds, and two messages play before touches come back. When
 * gameWinnable is set, a single message plays instead. Without vanZandtDistracted, a random
 * message and then a fixed one play, and level 13 reloads when examiningAmputation is set.
 */
using UnityEngine;

public class AmpSwitchScript : ObjectInteractive {

	public AmpSwitchScript() {}

	public void RenameSwitch() {
		RenameObject(522);
	}

	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName) {

		if (!GetFlag("seenSwitchBefore")) {
			QueueDisplayStringWithNumber(4818);
			SetFlag("seenSwitchBefore",true);
		}

		if (GetFlag("vanZandtDistracted")) {
			if (!GetFlag("seenSwitchInDepth")) {
				SetFlag("seenSwitchInDepth", true);
				// RenameSwitch is invoked by its name string, so renaming that method breaks this
				// call.
				QueueInvokeInThisObject("RenameSwitch");
			}
			if (!GetFlag("gameWinnable")) {

				// The block happens at once and is not queued, so touches stop before the move
				// starts. The queued unblock below lifts it after the messages.
				theCalls.BlockTouchEvents();
				GameObject theDispBG = theCalls.GameObjectFind("DeviceCU");
				if (theDispBG) {
					MoveObject mo = theDispBG.GetComponent<MoveObject>();
					if (mo) {
						Vector3 v=new Vector3(0f, -2.79f,14f);
						mo.SetTargetPosition(v,2f);
						mo.Unsuspend();
					}
				}
				QueueWait (3f);

				QueueDisplayStringWithNumber(4825);
				QueueDisplayStringWithNumber(4826);
				QueueUnblockTouchEvent();
			} else {
				QueueDisplayStringWithNumber(4826);
			}
		} else {

			QueueDisplayRandom(4819,4820);
			QueueDisplayStringWithNumber(4821);
			if (GetFlag("examiningAmputation")) {
				QueueWait(1f);
				SetFlag("justExaminedGame",true);
				QueueLevelLoad(13);
			}
		}
	}


	/// <summary>
	/// The message depends on seenSwitchInDepth, which Interact sets once the switch has been
	/// looked at with vanZandtDistracted.
	/// </summary>
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName) {
		if (!GetFlag("seenSwitchInDepth")) {
			QueueDisplayStringWithNumber(4990);
		} else {
			QueueDisplayStringWithNumber(4991);
		}
	}
}
