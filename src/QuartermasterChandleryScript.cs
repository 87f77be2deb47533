/// <summary>
/// Examine turns Nelly toward the hit point's x at a fixed height and depth, not toward the object
/// itself, and then queues two lines. Interact queues one line.
/// </summary>
public class QuartermasterChandleryScript : ObjectInteractive
{
	public override void Examine(UnityEngine.RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirection(new UnityEngine.Vector3(hit.point.x, 3.18f, 21.9f));
		
		QueueDisplayStringWithNumber(3541,0.0F);
		QueueDisplayStringWithNumber(3542,0.0F);
	}
	
	public override void Interact(UnityEngine.RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		QueueDisplayStringWithNumber(3543,0.0F);
	}
}
