/// <summary>
/// Examining and interacting both turn Nelly toward the hammock before queuing a line, each with
/// its own string.
/// </summary>
public class QuartermasterHammockScript : ObjectInteractive
{
	public override void Examine(UnityEngine.RaycastHit hit, PositionAndNameEventArgs posAName)
	{		
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(3558,0.0F);
	}
	
	public override void Interact(UnityEngine.RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(3559,0.0F);
	}
}
