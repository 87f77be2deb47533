/// <summary>
/// Nelly turns to the anchor and gets one line when the room has a single storey or she is below y
/// = 0. Otherwise a different line plays without turning her.
/// </summary>
public class QuartermasterAnchorScript : ObjectInteractive
{
	public override void Examine(UnityEngine.RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		MoveObject nmo = theCalls.GetNellyMover();
		// With two storeys and a null mover, the else branch is taken.
		if(!theAppInfos.twoStoreysInQM ||
		   (nmo != null && nmo.GetPosition().y < 0f))
		{
			NellyLookingDirectionTowardsThisObject();
			QueueDisplayStringWithNumber(3567,0.0F);
		}
		else
		{
			QueueDisplayStringWithNumber(3568,0.0F);
		}
	}
	
	public override void Interact(UnityEngine.RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		QueueDisplayStringWithNumber(3569,0.0F);
	}
	
}
