/*
 * Scripts a box that gives out a sticker in two steps, working with the TheSpryScript component on
 * the object named theSpry. With neither sticker flag set, interacting interrupts that component,
 * plays seven lines, sets hasPermissionSticker and then asks it to prepare its sequence. The next
 * interaction collects Sticker into inventory and sets hasSticker. Any item used on the box is
 * passed on to that component.
 */
using UnityEngine;

public class CourtHouseBoxScript : ObjectInteractive
{
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(3621);
	}
	
	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		bool permissionSticker = GetFlag("hasPermissionSticker");
		bool sticker = GetFlag("hasSticker");
		
		if(!sticker&&!permissionSticker)
		{
			GameObject go = theCalls.GameObjectFind("theSpry");
			
			// If theSpry or its component is missing, the first step does nothing and no flag
			// changes.
			if(go)
			{
				TheSpryScript sp = go.GetComponent<TheSpryScript>();
			
				if(sp)
				{
					ObjectInteractive.theCalls.BlockTouchEvents();
					MoveNellyToPosition(new Vector3(2.811305F, -3.607113F, 21F), true);
					ObjectInteractive.theCalls.BlockTouchEvents();
					sp.BreakNow();
					QueueAnimationForProtagonist("RightUpward");
					QueueWait(0.3F);
					QueueDisplayStringWithNumber(3622);
					QueueDisplayStringWithNumber(3623);
					QueueDisplayStringWithNumber(3624);
					QueueDisplayStringWithNumber(3625);
					QueueDisplayStringWithNumber(3626);
					QueueDisplayStringWithNumber(3627);
					QueueDisplayStringWithNumber(3628);
					QueueSetFlag("hasPermissionSticker", true);
					QueueUnblockTouchEvent();
					// Invoked through the queue, so PrepareSequence runs only after the dialogue
					// and the unblock have played.
					QueueInvokeInThisObject("DoSequence");
				}
			}
		}
		else
		if(permissionSticker&&!sticker)
		{
			ObjectInteractive.theCalls.BlockTouchEvents();
			MoveNellyToPosition(new Vector3(2.811305F, -3.607113F, 21F));
			QueueAnimationForProtagonist("RightUpward");
			ObjectInteractive.theCalls.QueueHalflongCrouchAnimation();
			ObjectInteractive.theCalls.QueuePlop();
			ObjectInteractive.theCalls.CollectToInventory("Sticker");
			QueueSetFlag("hasSticker", true);
			QueueUnblockTouchEvent();
		}
		else
			QueueDisplayStringWithNumber(3629);
	}
	
	public override void InteractInventory(RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory)
	{
		GameObject go = theCalls.GameObjectFind("theSpry");
			
		if(go)
		{
			TheSpryScript sp = go.GetComponent<TheSpryScript>();
		
			if(sp)
			{
				// The item is handled exactly as if it had been used on theSpry; nothing happens
				// when it is absent.
				sp.InteractInventory(hit, posAName, activeInventory);
			}
		}
	}
	
	/// <summary>
	/// Called by name from the queue, and looks theSpry up again at that moment instead of keeping
	/// a reference.
	/// </summary>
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
