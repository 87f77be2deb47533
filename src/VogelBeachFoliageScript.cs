/*
 * Gives the foliage one examine string, with Nelly facing it.
 */
using UnityEngine;

public class VogelBeachFoliageScript : ObjectInteractive 
{
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName) 
	{
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(3377);
	}
}
