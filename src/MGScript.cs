/*
 * Backdrop behind the figures. A touch during a round spends a shot and leaves a bullet mark that
 * lasts until the game ends, with no hit or miss recorded.
 */
using UnityEngine;

public class MGScript : ObjectInteractive {

	public override void Touched(RaycastHit hit, PositionAndNameEventArgs posAName){
		GameObject whichFigure = theCalls.FindBackgroundObject ();
		ChamberOfHorrorsBG choBG = whichFigure.GetComponent<ChamberOfHorrorsBG> ();
		if (choBG.gameRunning) {

			choBG.BulletFired ();
			choBG.BulletAt (hit.point,false);
		}

	}
	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName){


	}
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName){


	}

}
