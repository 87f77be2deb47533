/*
 * Crew object whose examine and interact responses change while the minigame ray is on.
 */
using UnityEngine;

public class VCCrewScript : ObjectInteractive {
 
    public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName) {
		// With both "minigameRunning" and "rayGunning" set, only string 5073 is shown and Nelly
		// does not turn.
		if(GetFlag("minigameRunning") && GetFlag("rayGunning")){
			QueueDisplayStringWithNumber(5073);
			return;
		}
        NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(4365);
	
		QueueDisplayStringWithNumber(4366);
		QueueDisplayStringWithNumber(4367);
	
    }

	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName) {
		if(GetFlag("minigameRunning") && GetFlag("rayGunning")){
			return;
		}
		QueueDisplayStringWithNumber(4368);
    }
}
