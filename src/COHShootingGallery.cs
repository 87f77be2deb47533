/*
 * Shooting-gallery hotspot. Examining it shows a line. Interacting, while the "monoFear" flag is
 * unset, blocks touch, shows a line and queues DoGame, which asks the room background to start the
 * timed game. Otherwise it shows a different line.
 */
using UnityEngine;

public class COHShootingGallery : ObjectInteractive {

	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName){
		NellyLookingDirectionTowardsThisObject ();
		QueueDisplayStringWithNumber (4036,0,false);

	}
	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName){
		if (GetFlag ("monoFear") == false) {

			QueueBlockTouchEvent ();
			QueueDisplayStringWithNumber (4037);
			QueueInvokeInThisObject ("DoGame", 0);
		} else {
			QueueDisplayStringWithNumber (4043,0,false);
		}

	}
	public void DoGame(){
		GameObject background = theCalls.FindBackgroundObject ();
		if (background != null) {
			ChamberOfHorrorsBG bg = background.GetComponent<ChamberOfHorrorsBG> ();
			bg.TimedStartGame ();
		}
	}
}
