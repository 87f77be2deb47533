/*
 * Love entrance. Examining shows one line; interacting walks Nelly to (5.953, 0.253) and loads
 * level 27, which PierBG recognizes to put her back there.
 */
using UnityEngine;

public class PierLoveScript : ObjectInteractive
{

	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirection(new Vector3(hit.point.x, hit.point.y, 22.0f));
		QueueDisplayStringWithNumber(3996); //Place of love
	}

	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		MoveNellyToPosition(new Vector3(5.953f,0.253f,21.5f), true);
		QueueAnimationForProtagonist("Upward");
		QueueLevelLoad(27);
	}

}
