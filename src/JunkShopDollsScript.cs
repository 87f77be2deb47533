/*
 * The dolls branch on "changSleeping". While it is true, examine and interact each queue one line
 * without turning Nelly; once it is false, examine turns her toward the dolls and queues two
 * lines, and interact queues one.
 */
using UnityEngine;

public class JunkShopDollsScript : ObjectInteractive {

	public override void Examine (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		if (GetFlag("changSleeping")) {
			QueueDisplayStringWithNumber(3936);
		} else {
			NellyLookingDirectionTowardsThisObject();
			QueueDisplayStringWithNumber(3937);
			QueueDisplayStringWithNumber(3938);
		}
	}
	
	public override void Interact (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		if (GetFlag("changSleeping")) {
			QueueDisplayStringWithNumber(3939);
		} else {
			QueueDisplayStringWithNumber(3940);
		}
	}
}
