/*
 * Shows two different lines for the house, each after Nelly turns to it and a short wait.
 */
using UnityEngine;

public class VogelPeakHouseScript : ObjectInteractive 
{
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject();
		QueueWait(0.5f);
		QueueDisplayStringWithNumber(3386);
	}

	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject();
		QueueWait(0.7f);
		QueueAnimationForProtagonist("Downward");
		QueueDisplayStringWithNumber(3387);
	}
}
