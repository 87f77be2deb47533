/*
 * Each interaction flips gameWinnable and shows the matching DeviceCU arrow while hiding the
 * other. After a one-second wait it sets justChangedAmpSwitch and reloads level 13.
 */
using UnityEngine;

public class AmpSwitcherScript : ObjectInteractive {
	public AmpSwitcherScript() {}

	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName) {
		theCalls.BlockTouchEvents();

		if (!GetFlag("gameWinnable")) {
			SetFlag("gameWinnable",true);
		} else {
			SetFlag("gameWinnable",false);
		}

		// The flag is read again after the flip, so a false value becomes true and the win arrow
		// is shown.
		if (GetFlag("gameWinnable")) {
			MakeVisible("DeviceCUArrowWin");
			MakeInvisible("DeviceCUArrowLoose",true);
		} else {
			MakeInvisible("DeviceCUArrowWin",true);
			MakeVisible("DeviceCUArrowLoose");
		}

		QueueWait(1f);
		SetFlag("justChangedAmpSwitch",true);
		QueueLevelLoad(13);
	}

	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName) {
		QueueDisplayStringWithNumber(4826);
	}
}
