using UnityEngine;

public class PierBalloonsScript : ObjectInteractive
{
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		// Turns towards the tapped point at fixed depth 22, not the object's centre.
		NellyLookingDirection(new Vector3(hit.point.x, hit.point.y, 22.0f));
		QueueDisplayStringWithNumber(3981); // Forgotten key
		QueueDisplayStringWithNumber(3982); //I call it the coop
	}

	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		// Interact only refuses; the balloons are out of reach.
		QueueDisplayStringWithNumber(3983); // I cant reach it
	}

}
