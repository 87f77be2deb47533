/*
 * Memory sign. It turns Nelly toward the clicked point and shows two lines, with no conditions.
 */
using UnityEngine;

public class PierSignMemoryScript : ObjectInteractive
{
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirection(new Vector3(hit.point.x, hit.point.y, 22.0f));
		QueueDisplayStringWithNumber(3984);// Memories form TC
		QueueDisplayStringWithNumber(3985);// Memories form TC
	}
}
