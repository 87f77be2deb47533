/*
 * Mail bags only answer with text: each of Examine and Interact picks its line by the StuckInCrate
 * flag, and Examine also turns Nelly toward the bags when she is free.
 */
using UnityEngine;

public class MailroomMailBagsScript : ObjectInteractive 
{
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		if(GetFlag("StuckInCrate"))
		{
			QueueDisplayStringWithNumber(3112);
		}
		else
		{
			NellyLookingDirectionTowardsThisObject();
			QueueDisplayStringWithNumber(3122);
		}
	}

	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		if(GetFlag ("StuckInCrate"))
		{
			QueueDisplayStringWithNumber(3120);
		}
		else
		{
			QueueDisplayStringWithNumber(3121);
		}
	}
}
