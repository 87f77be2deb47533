/*
 * Sorted mail that answers with text only, picked by StuckInCrate. Examine does not turn Nelly,
 * but Interact does when she is free.
 */
using UnityEngine;

public class MailroomSortedMailScript : ObjectInteractive
{
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		if(GetFlag("StuckInCrate"))
		{
			QueueDisplayStringWithNumber(3112);
		}
		else
		{
			QueueDisplayStringWithNumber(3114);
			QueueDisplayStringWithNumber(3115);
		}
	}

	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		if(GetFlag("StuckInCrate"))
		{
			QueueDisplayStringWithNumber(3116);
		}
		else
		{
			NellyLookingDirectionTowardsThisObject();
			QueueDisplayStringWithNumber(3113);
		}
	}
}
