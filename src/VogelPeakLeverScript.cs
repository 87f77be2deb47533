/*
 * Drives the shuttle lever. Giving the Lever item installs it and sets fixedShuttle. After that,
 * pulling it animates the lever and calls the shuttle in when it is not already here.
 * VogelPeakShuttleScript.CallShuttle then handles the arrival itself.
 */
using UnityEngine;

public class VogelPeakLeverScript : ObjectInteractive
{
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject();
		// Before the lever is fixed, examining gives two lines; afterwards it gives a single
		// different one.
		if(GetFlag("fixedShuttle") == false)
		{
			QueueDisplayStringWithNumber(3392);
			QueueDisplayStringWithNumber(3393);
		}
		else
			QueueDisplayStringWithNumber(3432);
	}
	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		// Without fixedShuttle the pull only gives a line, so the Lever item has to be used first.
		if(GetFlag("fixedShuttle"))
		{
			MoveNellyToPosition(new Vector3(0.6f, -4.52f, 21.5f), true);
			QueueBlockTouchEvent();

            QueueAnimationForProtagonist("RightUpward");
			QueueHalflongInteractAnimation();
			
			QueueMakeInvisibleByName("LeverUp");
			QueueDoSoundEffect("lever_pull");
			QueueMakeVisibleByName("LeverLeft");

			QueueWait(0.5f);
			
			QueueAnimationForProtagonist("RightDownward");

			// Queued between the two lever poses, so the shuttle call is scheduled during the pull
			// animation.
			QueueInvokeInThisObject("InvokeShuttle");

			QueueMakeInvisibleByName("LeverLeft");
			QueueMakeVisibleByName("LeverUp");

			QueueUnblockTouchEvent();
		}
		else
		{
			NellyLookingDirectionTowardsThisObject();
			QueueDisplayStringWithNumber(3391);
		}
	}

	/// <summary>
	/// Schedules CallShuttle two seconds later by name, only when VBshuttleHere is false;
	/// CallShuttle checks the flag again when it runs.
	/// </summary>
	private void InvokeShuttle()
	{
		if(!GetFlag("VBshuttleHere"))
			Invoke("CallShuttle", 2.0f);
	}

	private void CallShuttle()
	{
		if(!GetFlag("VBshuttleHere"))
		{
			// This is the same start point that VogelPeakShuttleScript.CallShuttle moves the
			// shuttle to before driving it in.
			Vector3 destination = new Vector3(11.31f, -1.66f, 20.0f);

			GameObject shuttle = theCalls.GameObjectFind("ShuttleObject");
			shuttle.transform.position = destination;
			
			GameObject shuttle2 = GameObject.Find("Shuttle");
			GameObject wheel = GameObject.Find("ShuttleWheel");
			GameObject closed = theCalls.GameObjectFind("ShuttleDoorClosed");
			GameObject open = theCalls.GameObjectFind("ShuttleDoorOpen");

			if(wheel != null)
				wheel.GetComponent<Renderer>().enabled = false;
			if(closed != null)
				closed.GetComponent<Renderer>().enabled = false;
			if(open != null)
				open.GetComponent<Renderer>().enabled = false;
			
			// The visible parts are hidden first; CallShuttle(false) then turns them back on and
			// moves the empty shuttle toward the peak.
			if(shuttle2 != null)
			{
				shuttle2.GetComponent<Renderer>().enabled = false;
				shuttle2.GetComponent<Collider>().enabled = false;

				VogelPeakShuttleScript shuttleScript = shuttle2.GetComponent<VogelPeakShuttleScript>();
				if(shuttleScript != null)
					shuttleScript.CallShuttle(false);
			}
		}
	}

	// Interact with an active inventory item
	public override void InteractInventory(RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory) 
	{
		// The Lever item is installed only here: it is removed from the inventory, LeverUp is
		// shown and fixedShuttle is queued, which allows the pull branch above.
		if(activeInventory.Equals("Lever"))
		{
			// Animate Nelly to "touch" object.
			MoveNellyToPosition(new Vector3(1.21f, -4.49f, 21.5f), true);
			QueueBlockTouchEvent();

			QueueAnimationForProtagonist("Upward");
			
			QueueHalflongCrouchAnimation();
			theCalls.QueueRemoveFromInventory("Lever");
			QueueMakeVisibleByName("LeverUp");
			QueueDoSoundEffect("lever_click");

			// Both flag changes are queued, so they take effect in order after the crouch and
			// sound, not immediately.
			QueueSetFlag("lookingForLever", false);
			QueueSetFlag("fixedShuttle", true);

			QueueWait(1.0f);
			
			MoveNellyToPosition(new Vector3(0.6f, -4.52f, 21.5f));
			QueueAnimationForProtagonist("RightDownward");
			QueueUnblockTouchEvent();
		}
		else
			base.InteractInventory(hit, posAName, activeInventory); 
	}
}
