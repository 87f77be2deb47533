/*
 * Gives the wall paintings three examine lines and one interact line. Sebastian and item use both
 * fall back to the base Touched handler.
 */
using UnityEngine;

public class GroatChambersPaintingsScript : ObjectInteractive 
{
	

	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		// Only the clicked x is kept, with y and z fixed, so Nelly looks along the wall at the
		// painting that was clicked.
		float x = hit.point.x;
		NellyLookingDirection(new Vector3(x, 0.2f, 21f));
		QueueDisplayStringWithNumber(3634);
		QueueDisplayStringWithNumber(3635);
		QueueDisplayStringWithNumber(3636);
		
	}
	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		QueueDisplayStringWithNumber(3637);
		
	}
	public override void InteractSebastian(RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory)
	{
		Touched (hit, posAName);
	}
	public override void InteractInventory(RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory)
	{
		Touched (hit, posAName);
	}
}
