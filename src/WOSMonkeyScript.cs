/*
 * Examining shows text 3074. Interacting walks to the table spot; once complainedOfCheating is set
 * it replays the clue sequence with MonoClueDance instead of showing 3075.
 */
using UnityEngine;

public class WOSMonkeyScript : ObjectInteractive 
{
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(3074);
	}
	
	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		MoveNellyToPosition(new Vector3(-0.77f, -3.82f, 21.8f));
		if(!GetFlag("complainedOfCheating"))
		{
			QueueAnimationForProtagonist("RightUpward");
			QueueDisplayStringWithNumber(3075);
		}else
		{
			QueueAnimationForProtagonist("Right");
			QueueWait(0.2f);
			QueueDisplayStringWithNumber(4628);
			QueueWait(0.2f);
			// Runs MonoClueDance by name, so the method must keep that name; the 4.5 wait passes
			// before 4629 is shown.
			QueueInvokeInThisObject("MonoClueDance");
			QueueWait(4.5f);
			QueueDisplayStringWithNumber(4629);
		}
	}
	
	private void MonoClueDance()
	{
		Animate("Mono", "Interact");
		Animate("Mono", "ModifiedInteract");
	}
}
