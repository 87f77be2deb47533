using UnityEngine;
using System.Collections.Generic;								// Load in the Collections Namespace
using System.Runtime.Serialization.Formatters.Binary;			// For Saving and Loading
using System.IO;												// For Saving

/// <summary>
/// Same pattern as the fancy gravestone, with its own read flag.
/// </summary>
public class GVillageFlimsyGravestoneScript : ObjectInteractive
{
	public override void Examine (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(4242);
		QueueDisplayStringWithNumber(4243);
		// Must come before CheckAllGravestones so this stone already counts.
		SetFlag("flimsyGravestoneRead", true);
		CheckAllGravestones();
	}
	
	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		QueueDisplayStringWithNumber(4237);
		QueueDisplayStringWithNumber(4238);
	}
}
