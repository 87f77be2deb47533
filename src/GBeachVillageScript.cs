/*
 * Exit from the beach to the village: Interact walks Nelly to the path, faces her upward and
 * queues loading level 31. The beach background puts Nelly back at this same spot when the
 * previous room was 31.
 */
using UnityEngine;
using System.Collections.Generic;								// Load in the Collections Namespace
using System.Runtime.Serialization.Formatters.Binary;			// For Saving and Loading
using System.IO;												// For Saving

public class GBeachVillageScript : ObjectInteractive
{
	public override void Examine (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		QueueDisplayStringWithNumber(4185);
	}
	
	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		MoveNellyToPosition(new Vector3(10f, -1.66f, 21f), true);
		QueueAnimationForProtagonist("Upward");
		QueueLevelLoad(31);
	}
}
