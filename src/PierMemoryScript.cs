/*
 * Memory entrance. Examining shows one line; interacting walks Nelly to (-2.35, -1.81) and loads
 * level 25, which PierBG recognizes to put her back there.
 */
using UnityEngine;

public class PierMemoryScript : ObjectInteractive
{

	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirection(new Vector3(hit.point.x, hit.point.y, 22.0f));
		QueueDisplayStringWithNumber(3986); //Place of memory
	}

	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		MoveNellyToPosition(new Vector3(-2.35f,-1.81f,21.5f), true);
		QueueAnimationForProtagonist("LeftUpward");
		QueueLevelLoad(25);
	}

}
