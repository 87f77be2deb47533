/*
 * Examining the generator shows its description after a 0.3 second pause. Using it walks Nelly to
 * it, faces her up-right, shows a line and turns her downward again.
 */
using UnityEngine;

public class VogelPeakGeneratorScript : ObjectInteractive 
{
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject();
		QueueWait(0.3f);
		QueueDisplayStringWithNumber(3389);
	}

	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		MoveNellyToPosition(new Vector3(-0.58f, -4.32f, 21.9f));
		QueueAnimationForProtagonist("RightUpward");

		QueueWait(0.3f);
		QueueDisplayStringWithNumber(3390);
		
		QueueAnimationForProtagonist("Downward");
	}
}
