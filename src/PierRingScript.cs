/*
 * Ring. Examining turns Nelly toward the clicked point and shows two lines, with no conditions.
 */
using UnityEngine;

public class PierRingScript : ObjectInteractive
{
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirection(new Vector3(hit.point.x, hit.point.y, 22.0f));
		QueueDisplayStringWithNumber(4001); //Rockpooling
		QueueDisplayStringWithNumber(4002); // Maybe there is something
	}
}
