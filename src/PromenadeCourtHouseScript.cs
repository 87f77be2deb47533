/*
 * Courthouse door. The examine text switches on beenCourtHouse, and interacting walks Nelly to the
 * door and loads level 14, which PromenadeBG treats as the courthouse on return.
 */
using UnityEngine;

public class PromenadeCourtHouseScript : ObjectInteractive
{
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject();
		if(!GetFlag("beenCourtHouse"))
		{
			QueueDisplayStringWithNumber(3510);
		}
		else
		{
			QueueDisplayStringWithNumber(5015);
		}
	}

	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		MoveNellyToPosition(new Vector3(0.08f,-3.42f,21.99f), true);
		QueueAnimationForProtagonist("Right");
		QueueLevelLoad(14);
	}
	
}
