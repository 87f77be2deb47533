/*
 * Scripts a still in the clearing with the Flask. Examining and plain interaction only queue
 * numbered lines. Using the Flask queues a scene that ends by setting gotSpirit, and from then on
 * every later use shows only the "already done" line.
 */
using UnityEngine;

public class ClearingStillScript : ObjectInteractive
{
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(4289);
	}
	
	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		if(!GetFlag("gotSpirit"))
			QueueDisplayStringWithNumber(4290);
		else
		 	QueueDisplayStringWithNumber(4291);
	}
	
	public override void InteractInventory(RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory)
	{
		if(activeInventory.Equals("Flask"))
		{
			if(!GetFlag("gotSpirit"))
			{
				QueueBlockTouchEvent();
				// If the flask still holds water, a short emptying scene is queued first. Unlike
				// the rest, waterInFlask is cleared at once rather than through the queue.
				if(GetFlag("waterInFlask"))
				{
					MoveNellyToPosition(new Vector3(-3.13F, -4.97F, 21F));
					QueueAnimationForProtagonist("LeftDownward");
					QueueDisplayStringWithNumber(4292);
					QueueWait(0.1F);
					QueueCrouchAnimation();
					QueueWait(0.8F);
					
					SetFlag("waterInFlask", false);
				}
				MoveNellyToPosition(new Vector3(-3.25F, -4.86F, 21F));
				QueueAnimationForProtagonist("LeftUpward");
				QueueDisplayStringWithNumber(4293);
				QueueHalflongCrouchAnimation();
				ResetActiveItemInInventory();
				// Queued, so gotSpirit turns true only when the scene reaches this step, after the
				// crouch and item reset.
				QueueSetFlag("gotSpirit", true);
				QueueWait(0.8F);
				QueueUnblockTouchEvent();
			}
			else
				QueueDisplayStringWithNumber(4294);
		}
		else
		 	QueueDisplayStringWithNumber(4295);
	}
}
