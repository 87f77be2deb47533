/*
 * Pile of letters. Examine runs a scripted reading scene with no flag check, while Interact only
 * shows a line chosen by the StuckInCrate flag.
 */
using UnityEngine;

public class MailroomPileOfLetters : ObjectInteractive 
{
	public override void Examine (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		MoveNellyToPosition(new Vector3(-7.953734f,-5.511645f,21.99f), true);
		// Touch input stays blocked for the whole reading scene, with paper sounds between the
		// lines, and only the last queued step unblocks it.
		QueueBlockTouchEvent();
		QueueAnimationForProtagonist("LeftUpward");
		QueueDisplayStringWithNumber(3086);
		QueueDisplayStringWithNumber(3087);
		QueueDoSoundEffect("paper", false, true);
		QueueDisplayStringWithNumber(3088);
		QueueDoSoundEffect("paper", false, true);
		QueueDisplayStringWithNumber(3089);
		QueueWait(1.0f);
		QueueAnimationForProtagonist("Downward");
		QueueDisplayStringWithNumber(3090);
		QueueUnblockTouchEvent();
	}

	public override void Interact (RaycastHit hit, PositionAndNameEventArgs posAName)
	{

		if(GetFlag("StuckInCrate"))
		{
			QueueDisplayStringWithNumber(3112);
		}
		else
		{
			NellyLookingDirectionTowardsThisObject();
			QueueDisplayStringWithNumber(4498);
		}
	}

}
