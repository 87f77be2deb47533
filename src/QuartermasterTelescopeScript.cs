/// <summary>
/// Examining the telescope turns Nelly toward it and queues one line; interacting queues a
/// different line without turning her.
/// </summary>
public class QuartermasterTelescopeScript : ObjectInteractive
{	
	public override void Examine(UnityEngine.RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(3523,0.0F);
	}
	
	public override void Interact(UnityEngine.RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		QueueDisplayStringWithNumber(3524,0.0F);
	}
}
