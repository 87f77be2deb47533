/*
 * Touching this object loads level 13 and sets justExaminedGame, but only when an object named
 * DeviceCU is found. Interact and Examine are overridden to do nothing.
 */
using UnityEngine;

public class AmpCloserScript : ObjectInteractive {

	public AmpCloserScript() {}

	public override void Touched(RaycastHit hit, PositionAndNameEventArgs posAName) {

		GameObject deviceCU = theCalls.GameObjectFind("DeviceCU");
		if (deviceCU) {
			SetFlag("justExaminedGame",true);
			TheBgEvents.LoadLevelForApp(13, false, 1f);
		}
	}
	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName) {}
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)  {}


}
