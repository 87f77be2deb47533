/*
 * Examining and interacting each show one fixed string, without turning or moving Nelly.
 */
using UnityEngine;

public class RQPlankLadderScript : ObjectInteractive {
	
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName){
		QueueDisplayStringWithNumber (3241);
	}
	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName){
		QueueDisplayStringWithNumber (3242);
	}
}
