/*
 * Scripts a stream in the clearing. Using the Flask while it holds water queues a scene that
 * empties it and clears waterInFlask. An empty flask gets a line chosen by gotSpirit. Any other
 * item shows a hint while lunchUnpacked is unset, or a plain line once it is set.
 */
using UnityEngine;

public class ClearingStreamScript : ObjectInteractive
{
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(4283);
	}
	
	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
	{	
		QueueDisplayStringWithNumber(4284);
	}
	
	public override void InteractInventory(RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory)
	{
		if(activeInventory.Equals("Flask"))
		{
			if(GetFlag("waterInFlask"))
			{
				MoveNellyToPosition(new Vector3(-3.13F, -4.97F, 21F), true);
				
				QueueBlockTouchEvent();
				QueueAnimationForProtagonist("LeftDownward");
				QueueDisplayStringWithNumber(4285);
				QueueWait(0.1F);
				QueueCrouchAnimation();
				QueueSetFlag("waterInFlask", false);
				QueueWait(0.8F);
				QueueUnblockTouchEvent();
			}
			else if(!GetFlag("gotSpirit"))
				QueueDisplayStringWithNumber(4286);
			else if(GetFlag("gotSpirit"))
				QueueDisplayStringWithNumber(4287);
		}
		else
		{
			if(!GetFlag("lunchUnpacked"))
			{
				// toldToUnpack is recorded immediately, before the two hint lines are shown.
				SetFlag("toldToUnpack", true);
				QueueDisplayStringWithNumber(4877);
				QueueDisplayStringWithNumber(4878);
			}
			else
				QueueDisplayStringWithNumber(4288);
		}	
	}
}
