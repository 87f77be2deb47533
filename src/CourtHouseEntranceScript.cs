/*
 * Scripts the courthouse entrance: examining shows one line, and interacting walks Nelly to the
 * doorway and then loads level 16.
 */
using UnityEngine;

public class CourtHouseEntranceScript : ObjectInteractive
{
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(3619);
	}
	
	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		MoveNellyToPosition(new Vector3(1.04928F, -1.695443F, 21F), true);
		QueueLevelLoad(16);
	}
}
