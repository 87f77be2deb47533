/*
 * While "changSleeping" is true, examining the clock queues two lines; afterwards it turns Nelly
 * toward the clock and queues one. Interacting always queues the same line.
 */
using UnityEngine;

public class JunkShopClockScript : ObjectInteractive {

	public override void Examine (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		if (GetFlag("changSleeping")) {
			QueueDisplayStringWithNumber(3912);
			QueueDisplayStringWithNumber(3913);
		} else {
			NellyLookingDirectionTowardsThisObject();
			QueueDisplayStringWithNumber(3914);
		}
	}
	
	public override void Interact (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		QueueDisplayStringWithNumber(3915);
	}
}
