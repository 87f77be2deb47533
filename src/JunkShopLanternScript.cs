/*
 * Lantern responses branch on "changSleeping": while it is true, examine and interact each queue
 * two lines; afterwards, examine turns Nelly toward the lantern and each action queues a single
 * line.
 */
using UnityEngine;

public class JunkShopLanternScript : ObjectInteractive {

	public override void Examine (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		if (GetFlag("changSleeping")) {
			QueueDisplayStringWithNumber(3926);
			QueueDisplayStringWithNumber(3927);
		} else {
			NellyLookingDirectionTowardsThisObject();
			QueueDisplayStringWithNumber(3928);
		}
	}
	
	public override void Interact (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		if (GetFlag("changSleeping")) {
			QueueDisplayStringWithNumber(3929);
			QueueDisplayStringWithNumber(3930);
		} else {
			QueueDisplayStringWithNumber(3931);
		}
	}
}
