/*
 * Examining shows string 4034 without turning Nelly. Using it walks her to (-0.23, -5.49), faces
 * her down and loads level 24.
 */
using UnityEngine;

public class HOMBoardwalkScript : ObjectInteractive
{
    public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
        QueueDisplayStringWithNumber(4034);
	}

	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
        MoveNellyToPosition (new Vector3 (-0.23f, -5.49f, 21.5f));
        QueueAnimationForProtagonist("Downward");
        QueueLevelLoad(24);
    }
}
