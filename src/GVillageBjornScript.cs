/*
 * Handles Bjorn in the village: examining him, the dBandO dialogue, Sebastian's three lines and
 * tools handed to him. A Hook, Scupper, Fork or Grip given to Bjorn is mounted on the arm. The
 * steps are the same as in GVillageArmScript.InteractInventory: the item is removed, its
 * GloomholmVillage_ object is shown, hookChosen and hookOnArm are set, and all four has-flags are
 * cleared.
 */
using UnityEngine;
using System.Collections.Generic;								// Load in the Collections Namespace
using System.Runtime.Serialization.Formatters.Binary;			// For Saving and Loading
using System.IO;												// For Saving

public class GVillageBjornScript : ObjectInteractive
{
	public override void Examine (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(2960);
	}

	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		MoveNellyToPosition(new Vector3(-9.235128f, -5.620816f, 21.8f), true);
		QueueAnimationForProtagonist("LeftUpward");
		QueueDoDialogue("dBandO_root", 1);
		// spokenToBandO is set at once, not queued, so it is already true while the dialogue is
		// still pending.
		SetFlag("spokenToBandO", true);
	}

	public override void InteractInventory(RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory)
	{
		if(activeInventory.Equals("Hook") || activeInventory.Equals("Scupper") || activeInventory.Equals("Fork") || activeInventory.Equals("Grip"))
		{
			theCalls.BlockTouchEvents();
			// This is the arm's position, not the spot used for talking to Bjorn, so the mounting
			// scene plays at the arm.
			theCalls.MoveNellyToPosition(new Vector3(-10.73636f, -5.620816f, 21.8f));
			QueueBlockTouchEvent();
			theCalls.QueueAnimationForProtagonist("Upward");
			QueueDisplayStringWithNumber(2961);
			theCalls.QueueHalflongInteractAnimation();
			QueueSetFlag("hookOnArm", true);
			if(activeInventory.Equals("Hook"))
			{
				theCalls.QueueRemoveFromInventory("Hook");
				theCalls.QueueMakeVisibleByName("GloomholmVillage_hook");
				theCalls.SetSettingsString("hookChosen", "Hook");
			}
			else if(activeInventory.Equals("Scupper"))
			{
				theCalls.QueueRemoveFromInventory("Scupper");
				theCalls.SetSettingsString("hookChosen", "Scupper");
				theCalls.QueueMakeVisibleByName("GloomholmVillage_scuppermatic");
			}
			else if(activeInventory.Equals("Fork"))
			{
				theCalls.QueueRemoveFromInventory("Fork");
				theCalls.SetSettingsString("hookChosen", "Fork");
				theCalls.QueueMakeVisibleByName("GloomholmVillage_fork");
			}
			else if(activeInventory.Equals("Grip"))
			{
				theCalls.QueueRemoveFromInventory("Grip");
				theCalls.SetSettingsString("hookChosen", "Grip");
				theCalls.QueueMakeVisibleByName("GloomholmVillage_grip");
			}
			// The four has-flags are cleared right away. Until a tool is collected again, the
			// arm's Interact finds no other tool to give back.
			theCalls.SetFlag("hasScupper", false);
			theCalls.SetFlag("hasHook", false);
			theCalls.SetFlag("hasFork", false);
			theCalls.SetFlag("hasGrip", false);
			QueueWait(1f);
			QueueUnblockTouchEvent();
		}
		else
		{
			QueueDisplayStringWithNumber(2962);
		}
	}

	public override void InteractSebastian (RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory)
	{
		QueueDisplayStringWithNumber(4706);
		QueueDisplayStringWithNumber(4707);
		QueueDisplayStringWithNumber(4708);
	}
}
