/*
 * Right porthole: while StuckInCrate is set it shows a fixed line; otherwise Nelly walks over,
 * faces it and shows two lines around a downward glance.
 */
using UnityEngine;

public class MailroomRightPortholeScript : ObjectInteractive {

	public override void Examine (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		if(GetFlag("StuckInCrate"))
		{
			QueueDisplayStringWithNumber(3112);
		}
		else
		{
			MoveNellyToPosition(new Vector3(11.38f,-5.3f,21.99f), true);
			NellyLookingDirectionTowardsThisObject();
			QueueDisplayStringWithNumber(3124);
			QueueAnimationForProtagonist("Downward");
			QueueDisplayStringWithNumber(3125);
		}
	}
}
