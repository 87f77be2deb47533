/*
 * Handles the dropped scroll on the beach, which is swapped for a biscuit scroll from the
 * inventory. Both swap paths hide DroppedScroll, show NewScroll, remove the item used and set
 * swapScroll. Examine reads swapScroll, and the beach background checks it on load to restore the
 * swapped look. GBeachRodtaffScript also calls InteractInventory here to pass on an item given to
 * Rodstaff.
 */
using UnityEngine;
using System.Collections.Generic;								// Load in the Collections Namespace
using System.Runtime.Serialization.Formatters.Binary;			// For Saving and Loading
using System.IO;												// For Saving

public class GBeachScrollsScript : ObjectInteractive
{
	public override void Examine (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(4186);
		// Extra lines appear only once reciteScroll is set. Before the swap there are three hint
		// lines; after it there is one line, and only while cluefood is unset.
		if(GetFlag("reciteScroll"))
		{
			if(GetFlag("swapScroll"))
			{
				if(!GetFlag("cluefood"))
				{
					QueueDisplayStringWithNumber(4187);
				}
			}
			else
			{
				QueueAnimationForProtagonist("Downward");
				QueueDisplayStringWithNumber(4791);
				QueueDisplayStringWithNumber(4792);
				QueueDisplayStringWithNumber(4793);
			}
		}
	}
	
	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		QueueDisplayStringWithNumber(4188);
	}

	public override void InteractInventory(RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory)
	{
		if(activeInventory.Equals("Biscuits Open"))
		{
			bool reciteScroll = GetFlag("reciteScroll");
			if(reciteScroll && GetFlag("boxExamined"))
			{
				MoveNellyToPosition(new Vector3(4.83f, -4.729f, 21.8f));
				QueueBlockTouchEvent();
				QueueAnimationForProtagonist("RightUpward");
				QueueDisplayStringWithNumber(4189);
				QueueWait(0.2f);
				QueueDisplayStringWithNumber(5033);
				QueueDoSoundEffect("rip");
				QueueWait(1f);
				QueueHalflongInteractAnimation();
				QueueMakeInvisibleByName("DroppedScroll");
				QueueMakeVisibleByName("NewScroll");
				theCalls.QueueRemoveFromInventory("Biscuits Open");
				QueueSetFlag("swapScroll", true);
				QueueUnblockTouchEvent();
			}
			else
			{
				QueueDisplayStringWithNumber(4190);
			}
		}
		else if(activeInventory.Equals("Biscuits Scroll"))
		{
			if(GetFlag("reciteScroll"))
			{
				MoveNellyToPosition(new Vector3(4.83f, -4.729f, 21.8f));
				QueueBlockTouchEvent();
				QueueAnimationForProtagonist("RightUpward");
				QueueDisplayStringWithNumber(4189);
				QueueWait(0.2f);
				QueueHalflongInteractAnimation();
				QueueMakeInvisibleByName("DroppedScroll");
				QueueMakeVisibleByName("NewScroll");
				theCalls.QueueRemoveFromInventory("Biscuits Scroll");
				QueueSetFlag("swapScroll", true);
				QueueUnblockTouchEvent();
			}
			else
			{
				QueueDisplayStringWithNumber(4190);
			}
		}
		else if(activeInventory.Equals("Biscuits"))
		{
			QueueDisplayStringWithNumber(5032);
		}
		else
		{
			QueueDisplayStringWithNumber(4191);
		}
	}
}
