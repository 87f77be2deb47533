/*
 * Examining shows one line. Interacting walks the player to a fixed spot and starts the
 * 'dConfusion_root' dialogue. Sebastian's interaction queues two fixed lines.
 */
using UnityEngine;

public class ChinaTownConfusionScript : ObjectInteractive
{
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(2932);
	}

	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		MoveNellyToPosition(new Vector3(7.9f, -3.88f, 21.9f));
		QueueAnimationForProtagonist("LeftDownward");
		QueueDoDialogue("dConfusion_root", 1);
	}

	public override void InteractSebastian(RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory)
	{
		QueueDisplayStringWithNumber(4666);
		QueueDisplayStringWithNumber(4667);
	}
}
