/*
 * Horror entrance. Examining shows one line; interacting walks Nelly to (2.52, -0.4) and loads
 * level 26, which PierBG recognizes to put her back there.
 */
using UnityEngine;

public class PierHorrorScript : ObjectInteractive
{

	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirection(new Vector3(hit.point.x, hit.point.y, 22.0f));
		QueueDisplayStringWithNumber(3990); // Place of horror
	}

	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		MoveNellyToPosition(new Vector3(2.52f,-0.4f,21.5f), true);
		QueueAnimationForProtagonist("LeftUpward");
		QueueLevelLoad(26);
	}

}
