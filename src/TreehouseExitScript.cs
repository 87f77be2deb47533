/*
 * Examining shows one line; interacting walks Nelly to the exit at (4.56, −3.81, 21), faces her
 * upward and queues loading level 17.
 */
using UnityEngine;
public class TreehouseExitScript : ObjectInteractive
{
	public override void Examine (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject ();
		QueueDisplayStringWithNumber (3847);
	}
	public override void Interact (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		MoveNellyToPosition (new Vector3 (4.56f, -3.81f, 21f), true);
		QueueAnimationForProtagonist ("Upward");
		QueueLevelLoad (17);
	}
}
