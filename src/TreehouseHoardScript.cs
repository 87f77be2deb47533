/*
 * Examining the hoard shows one line; interacting turns Nelly downward and shows two lines.
 * Neither path sets a flag or checks the treehouse goods.
 */
using UnityEngine;
public class TreehouseHoardScript : ObjectInteractive
{
	public override void Examine (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject ();
		QueueDisplayStringWithNumber (3821);
	}
	public override void Interact (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		QueueAnimationForProtagonist ("Downward");
		QueueDisplayStringWithNumber (3822);
		QueueDisplayStringWithNumber (3823);
	}
}
