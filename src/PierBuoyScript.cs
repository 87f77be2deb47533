/*
 * Buoy. Examining turns Nelly toward the clicked point at z 22 and shows two lines.
 */
using UnityEngine;

public class PierBuoyScript : ObjectInteractive
{
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirection(new Vector3(hit.point.x, hit.point.y, 22.0f));
		QueueDisplayStringWithNumber(3991); //Happened to a man
		QueueDisplayStringWithNumber(3992); //May memory
	}
}
