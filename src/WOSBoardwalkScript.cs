/*
 * Boardwalk exit hotspot. Examining faces the protagonist left-upward and shows text 4062.
 * Interacting walks her to a fixed spot, faces her left-downward and queues loading level 24.
 */
using UnityEngine;

public class WOSBoardwalkScript : ObjectInteractive 
{
	
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		QueueAnimationForProtagonist("LeftUpward");
		QueueDisplayStringWithNumber(4062);
	}
	
	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		MoveNellyToPosition(new Vector3(-8.159116f, -5.65f, 21.9f), true);
		QueueAnimationForProtagonist("LeftDownward");
		QueueLevelLoad(24);
	}
}
