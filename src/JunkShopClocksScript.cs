/*
 * The clocks branch on "changSleeping". While it is true, examine and interact each queue one
 * line. Afterwards, examine turns Nelly toward them, shows a line, turns her downward and shows
 * another, and interact queues a different line.
 */
using UnityEngine;

public class JunkShopClocksScript : ObjectInteractive {

	public override void Examine (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		if (GetFlag("changSleeping")) {
			QueueDisplayStringWithNumber(3921);
		} else {
			NellyLookingDirectionTowardsThisObject();
			QueueDisplayStringWithNumber(3922);
			QueueAnimationForProtagonist("Downward");
			QueueDisplayStringWithNumber(3923);
		}
	}
	
	public override void Interact (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		if (GetFlag("changSleeping")) {
			QueueDisplayStringWithNumber(3924);
		} else {
			QueueDisplayStringWithNumber(3925);
		}
	}
}
