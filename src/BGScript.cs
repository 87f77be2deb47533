/*
 * Touching the background fires a shot in the ChamberOfHorrorsBG game while that game runs;
 * Interact and Examine do nothing.
 */
using UnityEngine;

public class BGScript : ObjectInteractive {

	public override void Touched( RaycastHit hit, PositionAndNameEventArgs posAName ) {
		BGGunshotRange();

		ChamberOfHorrorsBG cohBG = theCalls.FindBackgroundObject().GetComponent<ChamberOfHorrorsBG>();
		if(cohBG.gameRunning) {
			cohBG.BulletFired();
			// Only x and y count here: a hit at (3, 4) is exactly 5 away, so it is not reported.
			if(Vector2.Distance(Vector2.zero, hit.point) < 5.0f) {
				cohBG.BulletAt(hit.point, true);
			}
		}
	}
	
	public override void Interact( RaycastHit hit, PositionAndNameEventArgs posAName ) {
	}

	public override void Examine( RaycastHit hit, PositionAndNameEventArgs posAName) {
	}
}
