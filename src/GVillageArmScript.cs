/*
 * Runs the arm that holds one of four tools: Hook, Scupper, Fork or Grip. InteractInventory mounts
 * a tool: it removes the tool from the inventory, shows the matching GloomholmVillage_ object,
 * records the name in the hookChosen setting, sets hookOnArm and clears all four has-flags.
 * Interact takes the mounted tool back only when gotInsurance is set. Before collecting it,
 * Interact calls GiveBack to remove any other tool the player holds. Examine reads hookChosen to
 * describe whichever tool is mounted.
 */
using UnityEngine;
using System.Collections.Generic;								// Load in the Collections Namespace
using System.Runtime.Serialization.Formatters.Binary;			// For Saving and Loading
using System.IO;												// For Saving

public class GVillageArmScript : ObjectInteractive
{
	public override void Examine (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(4253);
		if(GetFlag("hookOnArm"))
		{
			// hookChosen is compared against the four names in turn. Any other value, including
			// empty, adds no extra line.
			if(GetSettingsString("hookChosen").Equals("Hook"))
			{
				QueueDisplayStringWithNumber(4249);
			}
			else if(GetSettingsString("hookChosen").Equals("Scupper"))
			{
				QueueDisplayStringWithNumber(4250);
			}
			else if(GetSettingsString("hookChosen").Equals("Fork"))
			{
				QueueDisplayStringWithNumber(4251);
			}
			else if(GetSettingsString("hookChosen").Equals("Grip"))
			{
				QueueDisplayStringWithNumber(4252);
			}
		}
	}

	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		string hook = GetSettingsString("hookChosen");
		if(!hook.Equals(string.Empty) && GetFlag("hookOnArm"))
		{
			MoveNellyToPosition(new Vector3(-10.73636f, -5.620816f, 21.8f), true);
			QueueBlockTouchEvent();
			NellyLookingDirection("Upward");
			if(hook.Equals("Hook")) 
			{
				QueueDisplayStringWithNumber(4254);
				// Without gotInsurance the player only gets that tool's line and the tool stays
				// mounted. The touch block is still lifted after the branches.
				if(GetFlag("gotInsurance"))
				{
					// Each branch checks the other three has-flags, not its own, and GiveBack then
					// reads all four again. Example: with Hook mounted, gotInsurance set and
					// hasFork true, GiveBack queues removing Fork and clearing hasFork. Then the
					// Hook is collected and hasHook is set.
					if(theCalls.GetFlag("hasScupper")||theCalls.GetFlag("hasFork")||theCalls.GetFlag("hasGrip"))
					{
						GiveBack();
					}
					QueueSetFlag("hookOnArm", false);
					QueueHalflongInteractAnimation();
					QueuePlop();
					QueueMakeInvisibleByName("GloomholmVillage_hook");
					CollectToInventory("Hook");
					QueueSetFlag("hasHook", true);
					// hookChosen is written at once rather than queued. Examine and Interact
					// already see no mounted tool while the queued steps are still playing.
					theCalls.SetSettingsString("hookChosen", string.Empty);
				}
			}
			else if(hook.Equals("Scupper"))
			{
				QueueDisplayStringWithNumber(4255);
				if(GetFlag("gotInsurance"))
				{
					if(theCalls.GetFlag("hasFork")||theCalls.GetFlag("hasGrip")||theCalls.GetFlag("hasHook"))
					{
						GiveBack();
					}
					QueueSetFlag("hookOnArm", false);
					QueueHalflongInteractAnimation();
					QueuePlop();
					QueueMakeInvisibleByName("GloomholmVillage_scuppermatic");
					CollectToInventory("Scupper");
					QueueSetFlag ("hasScupper", true);
					theCalls.SetSettingsString("hookChosen", string.Empty);
				}
			}
			else if(hook.Equals("Fork"))
			{
				QueueDisplayStringWithNumber(4256);
				if(GetFlag("gotInsurance"))
				{
					if(theCalls.GetFlag("hasScupper")||theCalls.GetFlag("hasGrip")||theCalls.GetFlag("hasHook"))
					{
						GiveBack();
					}
					QueueSetFlag("hookOnArm", false);
					QueueHalflongInteractAnimation();
					QueuePlop();
					QueueMakeInvisibleByName("GloomholmVillage_fork");
					CollectToInventory("Fork");
					QueueSetFlag ("hasFork", true);
					theCalls.SetSettingsString("hookChosen", string.Empty);
				}
			}
			else if(hook.Equals("Grip"))
			{
				QueueDisplayStringWithNumber(4257);
				if(GetFlag("gotInsurance"))
				{
					if(theCalls.GetFlag("hasScupper")||theCalls.GetFlag("hasFork")||theCalls.GetFlag("hasHook"))
					{
						GiveBack();
					}
					QueueSetFlag("hookOnArm", false);
					QueueHalflongInteractAnimation();
					QueuePlop();
					QueueMakeInvisibleByName("GloomholmVillage_grip");
					CollectToInventory("Grip");
					QueueSetFlag ("hasGrip", true);
					theCalls.SetSettingsString("hookChosen", string.Empty);
				}
			}
			QueueUnblockTouchEvent();
		}
		else
		{
			QueueDisplayStringWithNumber(4258);
		}
	}

	/// <summary>
	/// Takes back every tool whose has-flag is set, after two lines and an interact animation at
	/// the arm. It does nothing when none of the four flags is set. The flags are read when
	/// GiveBack is called, before any flag change already waiting in the queue has run.
	/// </summary>
	public void GiveBack()
	{
		bool scupper = GetFlag("hasScupper");
		bool fork = GetFlag("hasFork");
		bool grip = GetFlag("hasGrip");
		bool hook = GetFlag("hasHook");
		if(scupper || fork || hook || grip)
		{
			theCalls.QueueDisplayStringWithNumber(2494);
			theCalls.MoveNellyToPosition(new Vector3(-10.73636f, -5.620816f, 21.8f));
			theCalls.QueueAnimationForProtagonist("Upward");
			theCalls.QueueInteractAnimation();
			theCalls.QueueDisplayStringWithNumber(2495);
			if(scupper)
			{
				theCalls.QueueRemoveFromInventory("Scupper");
				theCalls.QueueSetFlag("hasScupper", false);
			}
			if(fork)
			{
				theCalls.QueueRemoveFromInventory("Fork");
				theCalls.QueueSetFlag("hasFork", false);
			}
			if(grip)
			{
				theCalls.QueueRemoveFromInventory("Grip");
				theCalls.QueueSetFlag("hasGrip", false);
			}
			if(hook)
			{
				theCalls.QueueRemoveFromInventory("Hook");
				theCalls.QueueSetFlag("hasHook", false);
			}
		}
	}

	public override void InteractInventory(RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory)
	{
		if((activeInventory.Equals("Hook") || activeInventory.Equals("Scupper") || activeInventory.Equals("Fork") || activeInventory.Equals("Grip")) && !GetFlag("hookOnArm"))
		{
			// Touch is blocked once directly and once again through the queue, and both happen
			// before the walk to the arm.
			theCalls.BlockTouchEvents();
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
			// All four has-flags are cleared at once, not queued. After mounting, the player
			// counts as holding none of the tools until Interact collects one.
			theCalls.SetFlag("hasScupper", false);
			theCalls.SetFlag("hasHook", false);
			theCalls.SetFlag("hasFork", false);
			theCalls.SetFlag("hasGrip", false);
			QueueWait(1f);
			QueueUnblockTouchEvent();
		}
		else
		{
			QueueDisplayStringWithNumber(4259);
		}
	}
}
