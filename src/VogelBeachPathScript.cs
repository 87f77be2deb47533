/*
 * Handles the blocked path out of the beach, which opens only with Sebastian following and his
 * help. Using Sebastian on the path sets sebastianHelpedWithPath and hides the stump. A later
 * Interact then runs the push that sets VBPathEnabled and loads level 7. Without his help the push
 * fails and the SebastianHelp tutorial is shown. Once VBPathEnabled is set, Interact just walks
 * Nelly up and loads level 7.
 */
using UnityEngine;

public class VogelBeachPathScript : ObjectInteractive 
{
	
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName) 
	{
		NellyLookingDirection(new Vector3(-0.68f,1.43f, 21.9f));
		// The string depends only on whether the path is open yet.
		if (!GetFlag("VBPathEnabled"))
		{
			QueueDisplayStringWithNumber(4848);
		}
		else
		{
			QueueDisplayStringWithNumber(3373);
		}
	}
	
	void ActivateWalkways()
	{
		ActivateWalkwayGroup("RemoteWalkway");
	}
		
	
	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName) 
	{
		// Without Sebastian following, Interact only shows one line.
		if(GetFlag("sebFollowing"))
		{
			if (!GetFlag("VBPathEnabled"))
			{
				if (GetFlag("sebastianHelpedWithPath"))
				{
					MoveNellyToPosition(new Vector3(-0.62f, 0.6f, 21.9f), true);
					QueueBlockTouchEvent();
					// Activates the RemoteWalkway group, which VogelBeachBG also activates on
					// later loads once VBPathEnabled is set.
					QueueInvokeInThisObject("ActivateWalkways");
					QueueAnimationWithNameForObjectName("Idle", "Sebastian");
					QueueAnimationForProtagonist("Upward");
					QWait(0.2f);
					QueueAnimationForProtagonist("SMAlt2");
					QueueWait(0.6f); //animation stalls here for a moment
					QueueDoSoundEffect("tree_push_success", "Tree Stump");
					QueueAnimationWithNameForObjectName("Appear", "Path");
					QueueBlockTouchEvent();
					QWait(4);
					// Set before the level load, so VogelBeachBG's Start opens the path and its
					// exit on every later visit.
					QueueSetFlag("VBPathEnabled", true);
					QueueBlockTouchEvent();
					QueueAnimationForProtagonist("Idle");
					QueueDisplayStringWithNumber(4856);
					QWait(0.2f);
					QueueAnimationForProtagonist("Downward");
					QWait(0.2f);
					QueueDisplayStringWithNumber(4857);
					QWait(0.5f);
					QueueLevelLoad(7);
				}
				else
				{
					MoveNellyToPosition(new Vector3(-0.62f, 0.6f, 21.9f), true);
					QueueBlockTouchEvent();
					QueueAnimationForProtagonist("Upward");
					QWait(0.2f);
					QueueAnimationForProtagonist("SMAlt1");
					QueueWait(0.6f);
					QueueDoSoundEffect("tree_push_fail", "Tree Stump");
					QWait(0.01f);
					QueueDisplayStringWithNumber(4850);
					QWait(0.2f);
					QueueAnimationForProtagonist("Downward");
					QWait(0.2f);
					QueueDisplayStringWithNumber(4851);
					QueueWait(0.5f);
					QueueUnblockTouchEvent();
					QueueWait(0.1f);
					// Queued after the unblock, so the tutorial appears once touch is back.
					QueueInvokeInThisObject("ShowTutorial");
				}
			}
			else
			{
				MoveNellyToPosition(new Vector3(-0.62f, 0.6f, 21.9f), true);
				QueueAnimationForProtagonist("LeftUpward");
				QueueLevelLoad(7);
			}
		}
		else
		{
			QueueDisplayStringWithNumber(3372);
		}
	}
	
	void ShowTutorial()
	{
		TutorialManager.ShowTutorial("SebastianHelp");
	}
		
	public override void InteractInventory(RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory)
	{
		// Only Sebastian, and only before the path opens, gets this sequence; any other item or
		// state goes to the base handler.
		if (activeInventory.Equals("Sebastian") && !GetFlag("VBPathEnabled"))
		{
			QueueBlockTouchEvent();
			NellyLookingDirection(new Vector3(-7.96f,-3.38f, 21.9f));
			QueueDisplayStringWithNumber(4853); 
			QueueDisplayStringWithNumber(4854);
			QueueWait(0.1f);
			// Puts Sebastian on NellyLayer with 8 before his SecondModifiedInteract animation is
			// queued.
			ObjectInteractive.theCalls.QueueSetLayerForObject("Sebastian", "NellyLayer", 8);
			QueueAnimationWithNameForObjectName("SecondModifiedInteract", "Sebastian");
			QueueSetFlag("sebastianHelpedWithPath", true);
			QueueMakeInvisibleByName("Tree Stump");
			// Clears the active item and hides the tutorial right away, while the surrounding
			// steps wait in the queue.
			ResetActiveItemInInventory();
			ObjectInteractive.theCalls.HideTutorial("SebastianHelp");
			
			QueueBlockTouchEvent();
			// A 7 s wait comes before Nelly turns to the stump, the SebContainer collider is
			// disabled and touch is unblocked.
			QueueWait( 7 );
			QueueBlockTouchEvent();
			NellyLookingDirectionTowardsObject("Tree Stump");
			ObjectInteractive.theCalls.DisableCollider("SebContainer");
			QueueUnblockTouchEvent();
		}
		else 
		{
			base.InteractInventory(hit, posAName, activeInventory);
		}
	}
	
	public void LookToStump()
	{
		NellyLookingDirectionTowardsObject("Tree Stump");
	}
}
