/*
 * Examining always shows 4071. Before monoShame is set, interacting walks to the table and shows
 * 4072; after that it uses the base ObjectInteractive behaviour.
 */
using UnityEngine;

public class WOSTableScript : ObjectInteractive 
{
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(4071);
	}
	
	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		if(!GetFlag("monoShame"))
		{
			MoveNellyToPosition(new Vector3(-0.77f, -3.82f, 21.8f));
			QueueAnimationForProtagonist("RightUpward");
			QueueDisplayStringWithNumber(4072);
		}else
		{
			base.Interact(hit, posAName);
		}
	}
}
