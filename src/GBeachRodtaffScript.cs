/*
 * Runs the player's interactions with Rodstaff on the beach: examining him, talking, Sebastian's
 * remark and handing him items. Talking can play a one-time opening scene before the dialogue tree
 * starts. Handing over a biscuit scroll while reciteScroll is set queues a short reaction and then
 * a deferred call to AddScrolls. AddScrolls passes the same hit, event args and item on to the
 * Scrolls object's InteractInventory, and the swap itself happens there.
 */
using UnityEngine;
using System.Collections.Generic;								// Load in the Collections Namespace
using System.Runtime.Serialization.Formatters.Binary;			// For Saving and Loading
using System.IO;												// For Saving

public class GBeachRodtaffScript : ObjectInteractive
{
	/// <summary>
	/// th, pan and active hold InteractInventory's arguments until the queued AddScrolls runs,
	/// because QueueInvokeInThisObject passes it none.
	/// </summary>
	private RaycastHit th;
	private PositionAndNameEventArgs pan;
	private string active;

	public override void Examine (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(2958);
	}
	
	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		MoveNellyToPosition(new Vector3(9.43547f, -3.773766f, 21.8f), true);
		QueueBlockTouchEvent();
		QueueAnimationForProtagonist("LeftUpward");
		// The opening scene plays only while none of the three flags is set. Setting
		// repentedEnough inside it stops it from playing again on later talks.
		if(!GetFlag("rodstaffWonOver") && !GetFlag("askedAboutSinner") && !GetFlag("repentedEnough"))
		{
			QueueSetFlag("repentedEnough", true);
			QueueAnimationWithNameForObjectName("Alt1", "Rodstaff");
			QueueWait(0.4f);
			QueueDisplayStringWithNumber(1952);
			QueueAnimationWithNameForObjectName("Alt2", "Rodstaff");
			QueueWait(0.2f);
			QueueAnimationWithNameForObjectName("SMAlt3", "Rodstaff");
			QueueWait(0.2f);
		}
		QueueSetFlag("spokenToRodstaff", true);
		QueueUnblockTouchEvent();
		QueueDoDialogue("dRodstaff_root", 0);
	}
	
	public override void InteractSebastian(RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory)
	{
		QueueDisplayStringWithNumber(4700);
		QueueDisplayStringWithNumber(4701);
		QueueDisplayStringWithNumber(4702);
	}

	public override void InteractInventory(RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory)
	{
		// This test matches the Scrolls handler's own conditions, where an open box also needs
		// boxExamined. The forwarded call therefore lands in a branch there that queues its own
		// unblock.
		if(GetFlag("reciteScroll") && (activeInventory.Equals("Biscuits Scroll") || (activeInventory.Equals("Biscuits Open") && GetFlag("boxExamined"))))
		{
			th = hit;
			pan = posAName;
			active = activeInventory;
			QueueBlockTouchEvent();
			QueueAnimationForProtagonist("Downward");
			QueueWait(0.1f);
			QueueDisplayStringWithNumber(5086);
			QueueWait(0.1f);
			QueueInvokeInThisObject("AddScrolls");
		}
		else if(activeInventory.Equals("Helm"))
		{
			QueueAnimationForProtagonist("Downward");
			QueueWait(0.1f);
			QueueDisplayStringWithNumber(5084);
			QueueDisplayStringWithNumber(5085);
		}
		else
		{
			base.InteractInventory(hit, posAName, activeInventory);
		}
	}

	public void AddScrolls()
	{
		GameObject scrolls = theCalls.GameObjectFind("Scrolls");
		// Touch was blocked in InteractInventory. If the Scrolls object or its script is not
		// found, these else-branches are the only place it gets unblocked.
		if(scrolls)
		{
			GBeachScrollsScript ss = scrolls.GetComponent<GBeachScrollsScript>();
			if(ss)
			{
				ss.InteractInventory(th, pan, active);
			}
			else
			{
				QueueUnblockTouchEvent();
			}
		}
		else
		{
			QueueUnblockTouchEvent();
		}
	}
}
