/*
 * Shame entrance. Examining shows one line; interacting walks Nelly to (8.585, -0.492) and loads
 * level 28, which PierBG recognizes to put her back there.
 */
using UnityEngine;

public class PierShameScript : ObjectInteractive
{

	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirection(new Vector3(hit.point.x, hit.point.y, 22.0f));
		QueueDisplayStringWithNumber(4000); // Place of Shame
	}

	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		MoveNellyToPosition(new Vector3(8.585f,-0.492f,21.5f), true);
		QueueAnimationForProtagonist("RightUpward");
		QueueLevelLoad(28);
	}

}
