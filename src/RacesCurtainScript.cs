/*
 * Examining picks one of two lines by whether beenToStalls is set. Before that flag is set,
 * interacting walks the character to the curtain and opens the dCurtain_root dialogue. After it is
 * set, the character walks through with input blocked, and room 5 loads after a 2 s wait.
 */
using UnityEngine;

public class RacesCurtainScript : ObjectInteractive 
{
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
        NellyLookingDirectionTowardsThisObject();
		if (GetFlag("beenToStalls"))
		{
			QueueDisplayStringWithNumber(3309);
		}
		else
		{
			QueueDisplayStringWithNumber(3310);
		}
	}
	
	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		if (!GetFlag("beenToStalls"))
		{
			MoveNellyToPosition(new Vector3(5.5f, -3.1945f, 21.8f), true);
			QueueAnimationForProtagonist("RightUpward");
			QueueDoDialogue("dCurtain_root");
		}
		else
		{
			MoveNellyToPosition(new Vector3(6.46f, -3.1945f, 21.8f), true);
			QueueBlockTouchEvent();
			QueueAnimationForProtagonist("Right");
			QueueInvokeInFunctionCalls("WalkThroughCurtain");
			QueueWait(2.0f);
			QueueLevelLoad(5);
		}
	}
}
