/*
 * Shows and handles the office door, choosing what Interact does from the shared "doorVisible"
 * flag. When the flag is false it queues the shut sequence: it swaps the door visuals, idles both
 * candles, turns the light off and retags Exit as an ordinary interactive. When both games are won
 * it climbs and loads level 11. Otherwise it hands off to the Exit object's
 * VanZandtOfficeExitScript, so the opening sequence is kept in one place.
 */
using UnityEngine;

public class VanZandtOfficeDoorScript : ObjectInteractive 
{
	public override void Examine (RaycastHit hit, PositionAndNameEventArgs posAName) 
	{
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(3591);
	}

	public override void Interact (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		MoveNellyToPosition(new Vector3(0.14f, -2.24f, 21.0f), true);
		
		// False means the door currently stands open, because the exit script's OpenDoor clears
		// this flag.
		if (GetFlag("doorVisible") == false)
		{
			QueueBlockTouchEvent();
		
			QueueMakeVisibleByName("Closed Door");
			QueueMakeInvisibleByName("OpenDoor");
			QueueAnimationWithNameForObjectName("Idle", "Candle");
			QueueAnimationWithNameForObjectName("Idle", "LeftCandle");
			
			// Queued by name so the light goes off in step with the visual swap, not at once.
			QueueInvokeInThisObject("TurnOffLight");
			QueueDoSoundEffect("door_slam", "Exit");
			
			QueueWait(0.05F);
			QueueAnimationForProtagonist("Idle");
			// Exit stays a plain interactive until the exit script's MakeExit gives it ExitTag
			// again.
			QueueInvokeInThisObject("MakeNonExit");
			QueueSetFlag("doorVisible", true);
			
			QueueUnblockTouchEvent();
		}
		else if ((GetFlag("gameMellyWon") == true) && (GetFlag("gameZandtWon") == true))
		{
			QueueAnimationForProtagonist("Upward");
			QueueLevelLoad(11);
		}
		else
		{
			
			// Runs VanZandtOfficeExitScript.InvokeOpenDoor. If the Exit object or its component is
			// missing, nothing happens.
			GameObject theExit = theCalls.GameObjectFind("Exit");
			
			if(theExit)
			{
				VanZandtOfficeExitScript exitScript = theExit.GetComponent<VanZandtOfficeExitScript>() as VanZandtOfficeExitScript;
			
				if(exitScript)
				{
					exitScript.InvokeOpenDoor();
				}
			}
		}
	
	}
	
	void MakeNonExit()
	{
		theCalls.ChangeTagOfObject("Exit", "InteractiveObjectTag");
	}
	
	void MakeExit()
	{
		theCalls.ChangeTagOfObject("Exit", "ExitTag");
	}

	/// <summary>
	/// Calls the background script's InvokeCloseDoor. Both lookups are null-checked, so a room
	/// without that script does nothing.
	/// </summary>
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
	
	void TurnOnLight()
	{
		GameObject theOb = theCalls.GameObjectFind("PointLightDoor");
		
		if(theOb)
		{
			Light theLight = theOb.GetComponent<Light>();
			
			theLight.enabled = true;
		}
	}
	
	/// <summary>
	/// Reached through the invoke queue. It does nothing if PointLightDoor is absent.
	/// </summary>
	void TurnOffLight()
	{
		GameObject theOb = theCalls.GameObjectFind("PointLightDoor");
		
		if(theOb)
		{
			Light theLight = theOb.GetComponent<Light>();
			
			theLight.enabled = false;
		}
	}
}
