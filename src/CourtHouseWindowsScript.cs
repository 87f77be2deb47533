/*
 * Handles looking at and using an object: Examine shows message 3611, and Interact turns the
 * protagonist toward it, pauses, plays Downward and shows 3612.
 */
using UnityEngine;
using UnityEngine.UI;

public class CourtHouseWindowsScript : ObjectInteractive {
	public override void Examine (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject ();
		QueueDisplayStringWithNumber (3611);
	}

	public override void Interact (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject ();
		QueueWait (0.4f);
		QueueAnimationForProtagonist ("Downward");
		QueueDisplayStringWithNumber (3612);
	}
}
