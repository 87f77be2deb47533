/*
 * Gives the cash two one-string responses, each turning Nelly left-downward before its string is
 * shown.
 */
using UnityEngine;

public class VanZandtOfficeIllGottenCashScript : ObjectInteractive 
{
	public override void Examine (RaycastHit hit, PositionAndNameEventArgs posAName) 
	{
		QueueAnimationForProtagonist("LeftDownward");
		QueueDisplayStringWithNumber(3594);
	}
	
	public override void Interact (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		QueueAnimationForProtagonist("LeftDownward");
		QueueDisplayStringWithNumber(3595);
	}
}
