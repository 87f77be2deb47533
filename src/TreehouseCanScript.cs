/*
 * Examining the can shows two lines, turns Nelly downward after a short pause and shows a third;
 * interacting shows one line, and neither sets a flag.
 */
using UnityEngine;
public class TreehouseCanScript : ObjectInteractive
{
	public override void Examine (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject ();
		QueueDisplayStringWithNumber (3843);
		QueueDisplayStringWithNumber (3844);
		QueueWait (0.2f);
		QueueAnimationForProtagonist ("Downward");
		QueueDisplayStringWithNumber (3845);
	}
	public override void Interact (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		QueueDisplayStringWithNumber (3846);
	}
}
