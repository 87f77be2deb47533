/// <summary>
/// Only examining is handled here, and it queues a single line.
/// </summary>
public class QuartermasterDrawersScript : ObjectInteractive
{
	public override void Examine(UnityEngine.RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		QueueDisplayStringWithNumber(3564,0.0F);
	}
}
