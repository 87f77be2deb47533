/// <summary>
/// Examining the cannon turns Nelly toward it and queues one line; interacting queues a different
/// line without turning her.
/// </summary>
public class QuartermasterCannonScript : ObjectInteractive
{
	public override void Examine(UnityEngine.RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(3555,0.0F);
	}
	
	public override void Interact(UnityEngine.RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		QueueDisplayStringWithNumber(3556,0.0F);
	}
}
