/*
 * Porthole that only shows text: a fixed line while StuckInCrate is set, otherwise Nelly faces it
 * and sees another line.
 */
using UnityEngine;

public class MailroomPortholeScript : ObjectInteractive 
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
			QueueDisplayStringWithNumber(4497);
		}

	}
}
