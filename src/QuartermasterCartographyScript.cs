/// <summary>
/// Examining turns Nelly toward this object and queues three lines in order; interacting queues one
/// line without turning her.
/// </summary>
public class QuartermasterCartographyScript : ObjectInteractive
{
	public override void Examine(UnityEngine.RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(3560,0.0F);
		QueueDisplayStringWithNumber(3561,0.0F);
		QueueDisplayStringWithNumber(3562,0.0F);
	}
	
	public override void Interact(UnityEngine.RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		QueueDisplayStringWithNumber(3563,0.0F);
	}
}
