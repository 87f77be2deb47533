/*
 * Examining faces the player left with one line. Interacting walks to the far left point and
 * queues loading level 17.
 */
using UnityEngine;

public class ChinaTownShantyTownScript : ObjectInteractive
{
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		QueueAnimationForProtagonist("Left");
		QueueDisplayStringWithNumber(3854);
	}

	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		MoveNellyToPosition(new Vector3(-14.6386f, -3.275093f, 21.99f), true);
		QueueLevelLoad(17);
	}
}
