/*
 * Earthenware responses branch on "changSleeping": each action queues one line, and only when the
 * flag is false does examining first turn Nelly toward it.
 */
using UnityEngine;

public class JunkShopEarthenwareScript : ObjectInteractive {

	public override void Examine (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		if (GetFlag("changSleeping")) {
			QueueDisplayStringWithNumber(3932);
		} else {
			NellyLookingDirectionTowardsThisObject();
			QueueDisplayStringWithNumber(3933);
		}
	}
	
	public override void Interact (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		if (GetFlag("changSleeping")) {
			QueueDisplayStringWithNumber(3934);
		} else {
			QueueDisplayStringWithNumber(3935);
		}
	}
}
