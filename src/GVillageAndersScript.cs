using UnityEngine;
using System.Collections.Generic;								// Load in the Collections Namespace
using System.Runtime.Serialization.Formatters.Binary;			// For Saving and Loading
using System.IO;												// For Saving

public class GVillageAndersScript : ObjectInteractive
{
	public override void Examine (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(2983);
	}

	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		// talkingToAnders and spokenToAnders are set at once with SetFlag rather than through the
		// queue. They are already true before the walk and the dialogue play.
		if(!GetFlag("andersDistracted"))
		{
			SetFlag("talkingToAnders", true);
			MoveNellyToPosition(new Vector3(-1.09f, -6.53f, 21f), true);
			// The camera is moved down to Nelly only when it sits above y 0.5; otherwise it stays
			// where it is.
			if(Camera.main.transform.position.y>0.5f)
			{
				QueueMoveCameraToNelly(2f);
			}
			QueueAnimationForProtagonist("RightUpward");
			if(GetFlag("gotHelm"))
			{
				QueueDisplayStringWithNumber(4801);
				QueueDoDialogue("dAnders_root", 1);
			}
			else
			{
				QueueDoDialogue("dAnders_root", 1);
			}
			SetFlag("spokenToAnders", true);
		}
		else
		{
			QueueDisplayStringWithNumber(2984);
		}
	}

	public override void InteractInventory(RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory)
	{
		// lookingUp is cleared for every item, including the ones refused in the last branch.
		SetFlag("lookingUp", false);
		if(activeInventory.Equals("Pastry"))
		{
			MoveNellyToPosition(new Vector3(-1.09f, -6.53f, 21f), true);
			QueueBlockTouchEvent();
			QueueWait(0.5f);
			QueueAnimationForProtagonist("LeftDownward");
			QueueWait(0.2f);
			QueueDisplayStringWithNumber(2985);
			QueueDisplayStringWithNumber(2986);
			QueueDisplayStringWithNumber(2987);
			QueueDisplayStringWithNumber(2988);
			QueueDisplayStringWithNumber(2989);
			QueueDisplayStringWithNumber(2990);
			QueueDisplayStringWithNumber(2991);
			QueueWait(0.3f);
			QueueAnimationForProtagonist("RightUpward");
			QueueWait(0.3f);
			QueueDisplayStringWithNumber(2992);
			QueueDisplayStringWithNumber(2993);
			QueueDisplayStringWithNumber(2994);
			QueueDisplayStringWithNumber(2995);
			// The Book becomes visible only through this pastry scene. Touch stays blocked until
			// the flag and the inventory removal have also been queued.
			QueueMakeVisibleByName("Book");
			QueueAnimationWithNameForObjectName("ModifiedInteract", "Anders");
			QueueHalflongInteractAnimation();
			QueueSetFlag("andersDistracted", true);
			theCalls.QueueRemoveFromInventory("Pastry");
			QueueUnblockTouchEvent();
		}
		else if(activeInventory.Equals("Sandwich"))
		{
			MoveNellyToPosition(new Vector3(-1.09f, -6.53f, 21f), true);
			QueueBlockTouchEvent();
			QueueAnimationForProtagonist("RightUpward");
			QueueDisplayStringWithNumber(4861);
			QueueDisplayStringWithNumber(4862);
			QueueDisplayStringWithNumber(4863);
			QueueAnimationForProtagonist("Downward");
			QueueDisplayStringWithNumber(4864);
			QueueUnblockTouchEvent();
		}
		else
		{
			QueueDisplayStringWithNumber(2996);
		}
	}

	public override void InteractSebastian (RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory)
	{
		if(!GetFlag("readOmen"))
		{
			QueueDisplayStringWithNumber(4697);
			QueueDisplayStringWithNumber(4698);
			QueueDisplayStringWithNumber(4699);
		}
		else
		{
			QueueDisplayStringWithNumber(4729);
		}
	}
}
