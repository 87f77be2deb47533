/*
 * Turns Nelly toward the tree and queues its description.
 */
using UnityEngine;

public class VogelBeachTreeScript : ObjectInteractive 
{
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(3376);
	}
}
