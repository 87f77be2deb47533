/*
 * Scripts the courthouse door. Interacting queues a scene that interrupts the TheSpryScript on
 * theSpry partway through via StopSpry, and ends by starting its sequence via DoSequence. Both
 * helpers are invoked by name from the queue, so they run at their place in the scene and look
 * theSpry up afresh each time.
 */
using UnityEngine;

public class CourtHouseDoorScript : ObjectInteractive
{
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(3613);
	}
	
	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		QueueBlockTouchEvent();
		GameObject go = theCalls.GameObjectFind("theSpry");
			
		if(go)
		{
			TheSpryScript sp = go.GetComponent<TheSpryScript>();
		
			if(sp)
			{
				ObjectInteractive.theCalls.BlockTouchEvents();
				MoveNellyToPosition(new Vector3(-0.04F, -3.89F, 21.9F), true);
				ObjectInteractive.theCalls.BlockTouchEvents();
				QueueAnimationForProtagonist("Upward");
				QueueInteractAnimation();
				QueueWait(0.5F);
				QueueDisplayStringWithNumber(3614);
				// StopSpry runs at this point in the queue, after the first line and before the
				// 1.5 second wait.
				QueueInvokeInThisObject("StopSpry");
				QueueWait(1.5F);
				QueueDisplayStringWithNumber(3615);
				QueueAnimationForProtagonist("RightDownward");
				QueueWait(0.5F);
				QueueDisplayStringWithNumber(3616);
				QueueWait(0.2F);
				QueueAnimationForProtagonist("RightDownward");
				QueueDisplayStringWithNumber(3617);
				QueueWait(0.1F);
				// Queued ahead of the unblock, so PrepareSequence is called while touch is still
				// blocked.
				QueueInvokeInThisObject("DoSequence");
				QueueUnblockTouchEvent();
			}
		}
	}
	
	/// <summary>
	/// Does nothing if theSpry or its component cannot be found when the queue reaches it.
	/// </summary>
	void StopSpry()
	{
		GameObject go = theCalls.GameObjectFind("theSpry");
			
		if(go)
		{
			TheSpryScript sp = go.GetComponent<TheSpryScript>();
		
			if(sp)
			{
				sp.BreakNow();
			}
		}
	}
	
	void DoSequence()
	{
		GameObject go = theCalls.GameObjectFind("theSpry");
			
		if(go)
		{
			TheSpryScript sp = go.GetComponent<TheSpryScript>();
		
			if(sp)
			{
				sp.PrepareSequence();
			}
		}
	}
}
