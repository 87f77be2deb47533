/*
 * The basket branches on "changSleeping". While it is true, examine and interact each queue one
 * line and Nelly is not turned; afterwards examine turns her toward the basket and interact queues
 * two lines.
 */
using UnityEngine;

public class JunkShopBasketScript : ObjectInteractive {

	public override void Examine (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		if (GetFlag("changSleeping")) QueueDisplayStringWithNumber(3959);
		else {
			NellyLookingDirectionTowardsThisObject();
			QueueDisplayStringWithNumber(3960);
			
		}
	}
	
	public override void Interact (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		if (GetFlag("changSleeping")) QueueDisplayStringWithNumber(3961);
		else {
			QueueDisplayStringWithNumber(3962);
			QueueDisplayStringWithNumber(3963);
		}
	}
}
