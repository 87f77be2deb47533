/*
 * Turns Nelly to the portrait for two examine lines; interacting gives one line.
 */
using UnityEngine;

public class GroatChambersPortraitScript : ObjectInteractive 
{
	

	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(3644);
		QueueDisplayStringWithNumber(3645);
		
	}
	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		
		QueueDisplayStringWithNumber(3646);
		
	}
}
