/*
 * Interact finds the background object, and if it has an AmpBG component, sets justExaminedGame
 * and calls LeaveTheGame on it. Examine does nothing.
 */
using UnityEngine;

public class AmpQuitScript : ObjectInteractive {

	public AmpQuitScript() {}

	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName) {
		GameObject  theBGObject = theCalls.FindBackgroundObject();
		if (theBGObject) {
			AmpBG theBG = theBGObject.GetComponent<AmpBG>();
			if (theBG) {
				SetFlag("justExaminedGame",true);
				theBG.LeaveTheGame();
			}
		}
	}
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName) {}
}
