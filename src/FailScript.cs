/*
 * Innocent figure in the shooting game. Any touch plays the miss sound and sets "missedAtRange".
 * During a round it also counts a miss and a shot, disables its 3D or else 2D collider, leaves a
 * fading bullet mark and puts itself down.
 */
using UnityEngine;

public class FailScript : ObjectInteractive {

	public override void Touched(RaycastHit hit, PositionAndNameEventArgs posAName){
		FailGunshotRange ();
		GameObject whichFigure = theCalls.FindBackgroundObject ();
		ChamberOfHorrorsBG choBG = whichFigure.GetComponent<ChamberOfHorrorsBG> ();
		SetFlag ("missedAtRange", true);
		if (choBG.gameRunning) {
			choBG.noOfMisses++;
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
