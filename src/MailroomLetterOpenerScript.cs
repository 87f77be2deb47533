/*
 * Mailroom letter opener that is gated on the talkedToBloodbeard flag: before it is set,
 * interacting only shows a line; afterwards Nelly bends down, picks it up into the inventory and
 * then gets the inventory tutorial. Examining shows a different line while StuckInCrate is set.
 */
using UnityEngine;

public class MailroomLetterOpenerScript : ObjectInteractive
{
	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		if(!GetFlag("talkedToBloodbeard"))
		{
			QueueDisplayStringWithNumber(3098);
		}
		else
		{
			QueueBlockTouchEvent();
			QueueAnimationForProtagonist("Downward");
			QueueDisplayStringWithNumber(3134);
			MoveNellyToPosition(new Vector3(-8.23f, -4.86f, 21.99f), false);
			QueueAnimationForProtagonist("Upward");
			CollectToInventory();
			QueueUnblockTouchEvent();
			// ShowInvTut is queued by name, so the tutorial request goes in after the pickup and
			// the touch unblock.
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
			QueueDisplayStringWithNumber(3150);
		}
	}
}
