/*
 * Incense responses branch on "changSleeping": while it is true, each action queues one line;
 * afterwards, examining turns Nelly toward the incense and queues two lines, and interacting
 * queues one.
 */
using UnityEngine;

public class JunkShopIncenseScript : ObjectInteractive {

	public override void Examine (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		if (GetFlag("changSleeping")) {
			QueueDisplayStringWithNumber(3916);
		} else {
			NellyLookingDirectionTowardsThisObject();
			QueueDisplayStringWithNumber(3917);
			QueueDisplayStringWithNumber(3918);
		}
	}
	
	public override void Interact (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		if (GetFlag("changSleeping")) {
			QueueDisplayStringWithNumber(3919);
		} else {
			QueueDisplayStringWithNumber(3920);
		}
	}
}
