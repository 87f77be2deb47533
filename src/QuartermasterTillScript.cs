/// <summary>
/// Examining the till turns Nelly toward it and queues one line; interacting queues a different
/// line without turning her.
/// </summary>
public class QuartermasterTillScript : ObjectInteractive
{
	public override void Examine(UnityEngine.RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(3565,0.0F);
	}
	
	public override void Interact(UnityEngine.RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		QueueDisplayStringWithNumber(3566,0.0F);
	}
}
