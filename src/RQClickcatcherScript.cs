/*
 * Sends an examine on this catcher to the scene background, under the name "Background". A touch
 * interact walks Nelly to one of two fixed points, picked from where she stands now.
 */
using UnityEngine;

public class RQClickcatcherScript : ObjectInteractive {
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName){
		BackgroundClassInteractive backGround = theCalls.FindBackgroundObject ().GetComponent<BackgroundClassInteractive> ();
		if(backGround){
			posAName.Name = "Background";
			backGround.Touched (hit, posAName);
		}
	}
	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName){
		MoveObject nelly = theCalls.GetNellyMover ();
		if (nelly) {
			Vector3 nellyPos = nelly.GetPosition ();

			if (!posAName.ByGamePad) {
				// For example, Nelly at (-12, 0.5) goes to the upper point, while Nelly at (-10,
				// 0.5) goes to the lower one.
				if (nellyPos.x < -11 && nellyPos.y < 0.9f) {
					MoveNellyToPosition (new Vector3 (-12.51028f, 1.077518f, 21.99f), true);
				} else {
					MoveNellyToPosition (new Vector3 (-12.44432f, -1.133138f, 21.99f), true);
				}
			}
		}
	}
}
