/*
 * Examining is sent on to the background as "Background". Interacting walks Nelly to a fixed spot
 * facing right, but only for touch input; a gamepad interact sets useCoords false and queues
 * nothing.
 */
using UnityEngine;

public class RQOnTheHillScript : ObjectInteractive {

	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName){
		BackgroundClassInteractive backGround = theCalls.FindBackgroundObject ().GetComponent<BackgroundClassInteractive> ();
		if(backGround){
			posAName.Name = "Background";
			backGround.Touched (hit, posAName);
		}
	}
	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName){
		bool useCoords = true;
		if (posAName.ByGamePad) {
			useCoords = false;
		}
		Vector3 pos = new Vector3 (-5.42f, 2.08f, 21.99f);
		if (useCoords) {
			MoveNellyToPosition (pos, true);
			QueueAnimationForProtagonist ("Right");
		}
	}
}
