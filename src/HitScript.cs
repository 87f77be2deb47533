/*
 * Target figure in the shooting game. A touch plays the hit sound. Only during a round does it add
 * a hit and count the shot, disable its 3D or else 2D collider against a second hit, leave a
 * fading bullet mark and put itself down.
 */
using UnityEngine;

public class HitScript : ObjectInteractive {

	public override void Touched(RaycastHit hit, PositionAndNameEventArgs posAName){
		HitGunshotRange ();
		GameObject whichFigure = theCalls.FindBackgroundObject ();
		ChamberOfHorrorsBG choBG = whichFigure.GetComponent<ChamberOfHorrorsBG> ();
		if (choBG.gameRunning) {
			choBG.AddHit ();
		
			choBG.BulletFired ();
			Collider c2d = this.gameObject.GetComponent<Collider>();
			if(c2d){
				c2d.enabled = false;


			}
			else{
				Collider2D c3d = this.gameObject.GetComponent<Collider2D>();
				if(c3d){
					c3d.enabled = false;

				}

			}
			choBG.BulletAt (hit.point, this.gameObject);
			choBG.DequeueSpecific (this.gameObject);
		}

	}
	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName){


	}
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName){


	}

}
