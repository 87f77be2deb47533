/*
 * Parcel tape follows the letter opener's pattern: it is gated on talkedToBloodbeard, walks Nelly
 * over, collects the tape into the inventory and then queues the inventory tutorial. Examining
 * shows two lines unless StuckInCrate is set.
 */
using UnityEngine;

public class MailroomParcelTapeScript : ObjectInteractive 
{
	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		if(!GetFlag("talkedToBloodbeard"))
		{
			QueueDisplayStringWithNumber(3098);
		}
		else
		{
			// The walk is queued before touch is blocked, and the short wait separates the reach
			// animation from the text.
			MoveNellyToPosition(new Vector3(-9.56f, -5.14f, 21.99f), true);
			QueueBlockTouchEvent();
			QueueAnimationForProtagonist("Upward");
			QueueWait(0.1f);
			QueueDisplayStringWithNumber(4804);
			CollectToInventory();
			QueueUnblockTouchEvent();
			QueueInvokeInThisObject("ShowInvTut");
		}
	}

	void ShowInvTut()
	{
		QueueShowInventoryTutorial();
	}

	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		if(GetFlag("StuckInCrate"))
		{
			QueueDisplayStringWithNumber(3112);
		}
		else
		{
			NellyLookingDirectionTowardsThisObject();
			QueueDisplayStringWithNumber(4805);
			QueueDisplayStringWithNumber(4806);
		}
	}
}
