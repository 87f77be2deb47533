/// <summary>
/// Examining the left pub pictures turns Nelly toward them and queues one line; interacting queues
/// a different line without turning her.
/// </summary>
public class PubPicturesLeftScript : ObjectInteractive
{
	public override void Examine(UnityEngine.RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(3725,0.0F);
	}
	
	public override void Interact(UnityEngine.RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		QueueDisplayStringWithNumber(4993,0.0F);
	}
}
