/*
 * Manor entrance. The examine text switches on beenGroatChambers, and interacting walks Nelly to
 * (6.22, -1.55) and loads level 16, close to where PromenadeBG beams her back from room 16.
 */
using UnityEngine;

public class PromenadeEntranceScript : ObjectInteractive
{
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject();
		if(!GetFlag("beenGroatChambers"))
		{
			QueueDisplayStringWithNumber(3511);
		}
		else
		{
			QueueDisplayStringWithNumber(5016);
		}
	}

	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		MoveNellyToPosition(new Vector3(6.22f,-1.55f,21.99f), true);
		QueueAnimationForProtagonist("Upward");
		QueueLevelLoad(16); // Load manor
	}
	
}
