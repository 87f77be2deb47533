/*
 * Gives the skull two one-string responses, each after turning Nelly left-downward.
 */
using UnityEngine;

public class VanZandtOfficeSkullScript : ObjectInteractive 
{
	public override void Examine (RaycastHit hit, PositionAndNameEventArgs posAName) 
	{
		QueueAnimationForProtagonist("LeftDownward");
		QueueDisplayStringWithNumber(4807);
	}
	
	public override void Interact (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		QueueAnimationForProtagonist("LeftDownward");
		QueueDisplayStringWithNumber(5030);
	}
}
