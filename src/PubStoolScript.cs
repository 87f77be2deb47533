/// <summary>
/// The pub stool has one line for examining and another for interacting, with no turning or
/// movement.
/// </summary>
public class PubStoolScript : ObjectInteractive
{
	public override void Examine(UnityEngine.RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		QueueDisplayStringWithNumber(3735,0.0F);
	}
	
	public override void Interact(UnityEngine.RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		QueueDisplayStringWithNumber(3736,0.0F);
	}
}
