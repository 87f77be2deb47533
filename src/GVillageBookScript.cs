/*
 * Handles reading the book that the pastry scene in GVillageAndersScript makes visible. Interact
 * plays a reading scene with Anders, gives the player the Omen and ends the distraction. Clearing
 * andersDistracted lets Anders talk again, readOmen changes Sebastian's remark about him, and
 * bookEnabled is turned off.
 */
using UnityEngine;
using System.Collections.Generic;								// Load in the Collections Namespace
using System.Runtime.Serialization.Formatters.Binary;			// For Saving and Loading
using System.IO;												// For Saving

public class GVillageBookScript : ObjectInteractive
{
	public override void Examine (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(4260);
	}
	
	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		MoveNellyToPosition(new Vector3(3.85f, -5.69f, 21.99f), true);
		QueueBlockTouchEvent();
		QueueAnimationForProtagonist("LeftDownward");
		QueueDisplayStringWithNumber(4261);
		QueueAnimationForProtagonist("MAlt1");
		// This 3.5-second wait holds the MAlt1 animation before Nelly and Anders switch
		// animations.
		QueueWait(3.5f);
		QueueAnimationForProtagonist("Appear");
		QueueAnimationWithNameForObjectName("Alt1", "Anders");
		QueueWait(1.5f);
		QueueAnimationForProtagonist("Downward");
		QueueDisplayStringWithNumber(4262);
		QueueDisplayStringWithNumber(4263);
		CollectToInventory("Omen");
		QueueSetFlag("bookEnabled", false);
		QueueSetFlag("readOmen", true);
		QueueSetFlag("andersDistracted", false);
		QueueUnblockTouchEvent();
	}
}
