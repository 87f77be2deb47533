/*
 * Any examine or interact on this object ends the shooting game as a loss by calling Lose on the
 * room background's ChamberOfHorrorsBG, when both the background and that component exist.
 */
using UnityEngine;

public class COSCloserScript : ObjectInteractive {

	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName){
		GameObject background = theCalls.FindBackgroundObject ();
		if (background) {
			ChamberOfHorrorsBG cohbg = background.GetComponent<ChamberOfHorrorsBG> ();
			if (cohbg) {
				cohbg.Lose ();
			}
		}
	}

	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName){
		GameObject background = theCalls.FindBackgroundObject ();
		if (background) {
			ChamberOfHorrorsBG cohbg = background.GetComponent<ChamberOfHorrorsBG> ();
			if (cohbg) {
				cohbg.Lose ();
			}
		}
	}

}
