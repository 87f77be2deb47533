using UnityEngine;

public class PierBoardwalkScript : ObjectInteractive
{
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirection(new Vector3(hit.point.x, hit.point.y, 22.0f));
		QueueDisplayStringWithNumber(4003); // Place of Fire and Ash
	}

	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		// Entering is refused with a hint until a later step allows it.
		QueueDisplayStringWithNumber(4004); //Going through boardwalk
		QueueDisplayStringWithNumber(4005); //Cant find memory
		QueueDisplayStringWithNumber(4006); //Maybe if i show memory key
	}

}
