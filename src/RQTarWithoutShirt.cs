/*
 * Walks Nelly to a fixed spot facing down-left, then starts the "dTar_root" dialogue while the
 * "tarWig" flag is unset, and shows two fixed lines once it is set.
 */
using UnityEngine;

public class RQTarWithoutShirt : ObjectInteractive {
	public override void Interact( RaycastHit hit, PositionAndNameEventArgs posAName ) {
		MoveNellyToPosition(new Vector3( -16.93f, -5.63f, 21.99f ), true );
		QueueAnimationForProtagonist("LeftDownward");
		if (!GetFlag("tarWig") ) {
			QueueDoDialogue("dTar_root");
		} else {
			QueueDisplayStringWithNumber( 2648 );
			QueueDisplayStringWithNumber( 2649 );
		}
	}
}
