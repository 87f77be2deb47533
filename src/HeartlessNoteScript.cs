/*
 * Handles the note: examining walks Nelly to a fixed spot and turns her up-left, then down, with
 * 0.1-second waits around two lines; interacting queues a single line.
 */
using UnityEngine;

public class HeartlessNoteScript : ObjectInteractive {
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		MoveNellyToPosition (new Vector3(3.547373f, -2.702106f, 21.99f));
		QueueAnimationForProtagonist ("LeftUpward");
		QueueDisplayStringWithNumber (4148);
		QueueWait (0.1f);
		QueueAnimationForProtagonist ("Downward");
		QueueWait (0.1f);
		QueueDisplayStringWithNumber (4149);
	}
	
	public override void Interact (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		QueueDisplayStringWithNumber (4150);
	}
}
