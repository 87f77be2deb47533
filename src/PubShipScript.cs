/// <summary>
/// Examining the ship turns Nelly toward it and queues one line; interacting queues a different
/// line without turning her.
/// </summary>
public class PubShipScript : ObjectInteractive
{
	public override void Examine(UnityEngine.RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(3718,0.0F);
	}
	
	public override void Interact(UnityEngine.RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		QueueDisplayStringWithNumber(3719,0.0F);
	}
}
