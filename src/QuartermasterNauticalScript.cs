/// <summary>
/// Examine turns Nelly toward this object in every case. Below y = 0, or in a one-storey layout,
/// two lines follow; upstairs or with no mover, a different single line plays. Interact queues one
/// line.
/// </summary>
public class QuartermasterNauticalScript : ObjectInteractive
{
	public override void Examine(UnityEngine.RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		if(theAppInfos.twoStoreysInQM)
		{
			MoveObject nmo = theCalls.GetNellyMover();
			if(nmo != null && nmo.GetPosition().y < 0f)
			{
				NellyLookingDirectionTowardsThisObject();
				QueueDisplayStringWithNumber(3537,0.0F);
				QueueDisplayStringWithNumber(3538,0.0F);
			}
			else
			{
				NellyLookingDirectionTowardsThisObject();
				QueueDisplayStringWithNumber(3539,0.0F);
			}
		}
		else
		{
			NellyLookingDirectionTowardsThisObject();
			QueueDisplayStringWithNumber(3537,0.0F);
			QueueDisplayStringWithNumber(3538,0.0F);			
		}
	}
	
	public override void Interact(UnityEngine.RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		QueueDisplayStringWithNumber(3540,0.0F);
	}
}
