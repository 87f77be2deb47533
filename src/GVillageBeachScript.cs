using UnityEngine;
using System.Collections.Generic;								// Load in the Collections Namespace
using System.Runtime.Serialization.Formatters.Binary;			// For Saving and Loading
using System.IO;												// For Saving

/// <summary>
/// Exit from the village to the beach.
/// </summary>
public class GVillageBeachScript : ObjectInteractive
{
	public override void Examine (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(4226);
	}

	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		MoveNellyToPosition(new Vector3(0.2f, -2.92f, 22f), true);
		QueueAnimationForProtagonist("LeftUpward");
		// Room 30 is the beach.
		QueueLevelLoad(30);
	}
}
