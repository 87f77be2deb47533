/*
 * Manor hotspot. Examining turns Nelly toward it with one line; interacting shows a line, walks
 * her to the same doorway as PromenadeEntranceScript and loads level 16.
 */
using UnityEngine;

public class PromenadeGroatManorScript : ObjectInteractive
{

	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(3512);
	}

	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		QueueDisplayStringWithNumber(3513);
		MoveNellyToPosition(new Vector3(6.22f,-1.55f,21.99f));
		QueueAnimationForProtagonist("Upward");
		QueueLevelLoad(16);
	}
	
}
