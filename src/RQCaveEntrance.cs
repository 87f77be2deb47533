/*
 * Examining turns the character toward the entrance and shows one line. Interacting walks there,
 * faces upward and loads room 4, blocking touch first for gamepad input.
 */
using UnityEngine;

public class RQCaveEntrance : ObjectInteractive 
{
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
        NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(3164);
	}
	
	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		if (posAName.ByGamePad)
		{
			theCalls.BlockTouchEvents();
		}
		MoveNellyToPosition(new Vector3(-14.71f, 1.78f, 20.9f), true);
		QueueAnimationForProtagonist("Upward");
		QueueLevelLoad(4);
	}
}
