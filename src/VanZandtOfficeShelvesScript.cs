/*
 * Examine turns Nelly left before its string, while Interact only shows a string.
 */
using UnityEngine;

public class VanZandtOfficeShelvesScript : ObjectInteractive 
{
	public override void Examine (RaycastHit hit, PositionAndNameEventArgs posAName) 
	{
		QueueAnimationForProtagonist("Left");
		QueueDisplayStringWithNumber(3580);
	}
	
	public override void Interact (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		QueueDisplayStringWithNumber(3581);
	}
}
