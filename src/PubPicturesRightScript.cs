/// <summary>
/// Examining the right pub pictures turns Nelly toward them and queues two lines in order;
/// interacting queues a single line without turning her.
/// </summary>
public class PubPicturesRightScript : ObjectInteractive
{
	public override void Examine(UnityEngine.RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(3733,0.0F);
		QueueDisplayStringWithNumber(3734,0.0F);
	}
	
	public override void Interact(UnityEngine.RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		QueueDisplayStringWithNumber(4993,0.0F);
	}
}
