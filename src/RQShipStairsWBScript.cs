/*
 * Shows this object's renderer only while Nelly is right of x = 14, checked every frame. For
 * example, at x 14.5 it is visible, and at exactly x 14 it is hidden.
 */
using UnityEngine;

public class RQShipStairsWBScript : ObjectInteractive {
	private float nellyXPos;
	private MoveObject nellyM;
	
	void Start () {
		nellyM = theCalls.GetNellyMover ();
		if(nellyM){
			nellyXPos = nellyM.GetPosition().x;
		}
	}
	void Update () {
		// If Start found no mover, the lookup is tried again each frame until it succeeds.
		if(!nellyM){
			nellyM = theCalls.GetNellyMover ();
		}
		if (nellyM) {
			nellyXPos = nellyM.GetPosition ().x;
			if (nellyXPos > 14) {
				if (!gameObject.GetComponent<Renderer> ().enabled) {
					gameObject.GetComponent<Renderer> ().enabled = true;
				}
			} else if (nellyXPos <= 14) {
				if (gameObject.GetComponent<Renderer> ().enabled) {
					gameObject.GetComponent<Renderer> ().enabled = false;
				}
			}
		}
	}
}
