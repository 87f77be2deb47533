using UnityEngine;
using System.Collections.Generic;								// Load in the Collections Namespace
using System.Runtime.Serialization.Formatters.Binary;			// For Saving and Loading
using System.IO;												// For Saving

public class GVillageEricScript : ObjectInteractive
{
	public override void Examine (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(2959);
	}

	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		if(!GetFlag("justDrilledHole"))
		{
			MoveNellyToPosition(new Vector3(-14.15f, -6.58f, 21f), true);
			QueueAnimationForProtagonist("LeftDownward");
			// Both talk flags are set straight away, not queued, so they hold before the walk and
			// the dialogue play out.
			SetFlag("talkingToEric", true);
			QueueDoDialogue("dEric_root", 1);
			SetFlag("spokenToEric", true);
		}
		else
		{
			QueueDisplayStringWithNumber(2704);
		}
	}

	public override void InteractSebastian (RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory)
	{
		QueueDisplayStringWithNumber(4709);
	}
}
