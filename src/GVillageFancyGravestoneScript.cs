/*
 * Examining the fancy gravestone sets fancyGravestoneRead before calling CheckAllGravestones, so
 * that call already finds the flag set. Two more lines appear only until gotWill is set. Interact
 * gives the same two lines as the flimsy gravestone.
 */
using UnityEngine;
using System.Collections.Generic;								// Load in the Collections Namespace
using System.Runtime.Serialization.Formatters.Binary;			// For Saving and Loading
using System.IO;												// For Saving

public class GVillageFancyGravestoneScript : ObjectInteractive
{
	public override void Examine (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(4239);
		SetFlag("fancyGravestoneRead", true);
		if(!GetFlag("gotWill"))
		{
			QueueDisplayStringWithNumber(4240);
			QueueDisplayStringWithNumber(4241);
		}
		CheckAllGravestones();
	}
	
	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		QueueDisplayStringWithNumber(4237);
		QueueDisplayStringWithNumber(4238);
	}
}
