/*
 * Examining the entrance shows a line. Using it walks Nelly to the door, faces her up, and opens
 * the door the first time. Each use then queues loading level 8.
 */
using UnityEngine;

public class VogelPeakEntranceScript : ObjectInteractive 
{
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(3388);
	}

	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		MoveNellyToPosition(new Vector3(-2.37f, -4.14f, 21.5f), true);
		QueueAnimationForProtagonist("Upward");

		// The opening sequence runs only while VogelPeakDoorOpen is false, and the flag is queued
		// after the one-second wait. VogelPeakBG reads this flag to show the door already open.
		if(GetFlag("VogelPeakDoorOpen") == false)
		{
			QueueBlockTouchEvent();

			QueueHalflongInteractAnimation();
			QueueDoSoundEffect("door_open");
			QueueMakeVisibleByName("EntranceOpen");
			QueueMakeInvisibleByName("EntranceClosed");
			QueueWait(1.0f);
			QueueSetFlag("VogelPeakDoorOpen", true);
		}

		QueueLevelLoad(8);
	}
}
