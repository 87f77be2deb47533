/*
 * Interacting walks to the stairs and then loads level 18, the same level a solved label puzzle
 * loads.
 */
using UnityEngine;

public class CellarUpstairsScript : ObjectInteractive {
	
	public override void Examine( RaycastHit hit, PositionAndNameEventArgs posAName )
	{
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(3751);
	}
	
	public override void Interact( RaycastHit hit, PositionAndNameEventArgs posAName ) {
		MoveNellyToPosition(new Vector3(-3.660491f, 0.8977312f, 21.9f), true);
		QueueLevelLoad(18);
	}
}
