/*
 * Has Nelly look up at the airship for one line, then turn toward it for a second. Interacting
 * gives one line.
 */
using UnityEngine;

public class GroatHarbourAirshipScript : ObjectInteractive 
{
	
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		
		QueueAnimationForProtagonist("Upward");
		QueueDisplayStringWithNumber(3437);
		
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(3438);
		
	}
	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		QueueDisplayStringWithNumber(3439);
	}
}
