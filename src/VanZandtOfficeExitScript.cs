/*
 * Handles the office exit and owns the door-opening sequence. Interact walks Nelly to the doorway
 * unless she is already within 0.3 units. It then branches on "doorVisible": with the door shown,
 * it leaves for level 11 once both games are won, or else queues OpenDoor. With the door open, it
 * stops the background door timer and leaves. OpenDoor swaps the visuals, clears doorVisible and
 * doorTimer, starts the background close logic and retags Exit as an exit. The door script enters
 * through InvokeOpenDoor.
 */
using UnityEngine;

public class VanZandtOfficeExitScript : ObjectInteractive 
{
	public override void Examine (RaycastHit hit, PositionAndNameEventArgs posAName) 
	{
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(3591);
	}
	
	void TurnOnLight()
	{
		GameObject theOb = theCalls.GameObjectFind("PointLightDoor");

		if(theOb)
		{
			Light theLight = theOb.GetComponent<Light>();
			
			theLight.enabled = true;
		}
	}
	
	public override void Interact (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		Vector3			openingPosition = new Vector3(0.14f, -2.24f, 21.99f);
		Vector3			currentVector = theCalls.GetNellyMover().GetPosition();
		
		// Example: standing at z 21.0 in front of the closed door is 0.99 from this point, so
		// Nelly still walks. At 0.2 away she does not.
		if (Vector3.Distance(currentVector, openingPosition) > 0.3f)
		{
			MoveNellyToPosition(openingPosition, true);
		}
		
		if (GetFlag("doorVisible") == true)
		{
			if ((GetFlag("gameMellyWon") == true) && (GetFlag("gameZandtWon") == true))
			{
				QueueAnimationForProtagonist("Upward");
				QueueLevelLoad(11);
			}
			else
			{
				QueueInvokeInThisObject("OpenDoor");
			}
		}
		else
		{
			// Runs immediately, not through the queue, so stopDoorTimer is set before the climb
			// and level load play.
			InvokeStopTimer();
			QueueAnimationForProtagonist("Upward");
			QueueLevelLoad(11);
		}
	}
	
	/// <summary>
	/// Entry point for the door script. It queues OpenDoor so it runs in order after whatever is
	/// already queued.
	/// </summary>
	public void InvokeOpenDoor()
	{
		QueueInvokeInThisObject("OpenDoor");
	}
	public void OpenDoor()
	{
		QueueBlockTouchEvent();
		QueueAnimationForProtagonist("Upward");
		QueueHalflongInteractAnimation();
		
		QueueMakeVisibleByName("OpenDoor");
		QueueMakeInvisibleByName("Closed Door");
		QueueDoDoorSound();
		QueueInvokeInThisObject("TurnOnLight");
		
		QueueWait(0.05F);
		QueueAnimationForProtagonist("Idle");
		QueueSetFlag("doorTimer", false);
		
		// Marks the door as open. Both door scripts read this flag to pick their Interact branch.
		QueueSetFlag("doorVisible", false);
		
		// These run from the queue after the flag changes, so the background close logic and the
		// ExitTag both follow the open state.
		QueueInvokeInThisObject("InvokeDoor");
		QueueInvokeInThisObject("MakeExit");
		QueueAnimationWithNameForObjectName("Interact", "Candle");
		QueueAnimationWithNameForObjectName("Interact", "LeftCandle");
		
		QueueUnblockTouchEvent();
	}
	
	void MakeNonExit()
	{
		theCalls.ChangeTagOfObject("Exit", "InteractiveObjectTag");
	}
	
	void MakeExit()
	{
		theCalls.ChangeTagOfObject("Exit", "ExitTag");
	}
	
	void InvokeStopTimer()
	{
		GameObject mainScriptOb = theCalls.FindBackgroundObject();
		
		if (mainScriptOb != null)
		{
			VanZandtOfficeBG mainScript = mainScriptOb.GetComponent(typeof(VanZandtOfficeBG)) as VanZandtOfficeBG;
			
			if (mainScript != null)
			{
				mainScript.stopDoorTimer = true;
			}
		}
	}

	void InvokeDoor()
	{
		GameObject mainScriptOb = theCalls.FindBackgroundObject();
		
		if (mainScriptOb != null)
		{
			VanZandtOfficeBG mainScript = mainScriptOb.GetComponent(typeof(VanZandtOfficeBG)) as VanZandtOfficeBG;
			
			if (mainScript != null)
			{
				mainScript.InvokeCloseDoor();
			}
		}
	}
}
