/*
 * Exit toward the Nave. Interacting walks Nelly to the promenade's left edge and loads level 9,
 * near where PromenadeBG places her on return from rooms 1 to 9.
 */
using UnityEngine;

public class PromenadeGroatHarbourScript : ObjectInteractive
{
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(3504);
	}

	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		MoveNellyToPosition(new Vector3(-15.78638f,-5.010593f,21.99f), true);
		QueueLevelLoad(9);//9 is Nave
	}
	
}
