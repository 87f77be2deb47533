/// <summary>
/// Examine plays the postcards sequence only when Nelly can reach them. She walks to one of two
/// spots chosen by the object name, then lines and a turn play with touch blocked. Otherwise a
/// single line plays. Interact queues one line.
/// </summary>
public class QuartermasterPostcardsScript : ObjectInteractive
{	
	public override void Examine(UnityEngine.RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		MoveObject nmo = theCalls.GetNellyMover();
		if(!theAppInfos.twoStoreysInQM ||
		   (nmo != null && nmo.GetPosition().y < 0f))
		{
			// Objects whose name contains "1" use the first spot, and all others the second.
			if(name.Contains("1"))
			{
				MoveNellyToPosition(new UnityEngine.Vector3(4.82f, -3.5f, 21.9f), true);
				QueueBlockTouchEvent();
				QueueAnimationForProtagonist("RightUpward");
			}
			else
			{
				MoveNellyToPosition(new UnityEngine.Vector3(-0.8760165f, -3.186671f, 21.9f), true);
				QueueBlockTouchEvent();
				QueueAnimationForProtagonist("RightUpward");
			}
			QueueDisplayStringWithNumber(3570,0.0F);
			QueueDisplayStringWithNumber(3571,0.0F);
			QueueAnimationForProtagonist("LeftDownward");
			QueueWait(0.5f);
			QueueDisplayStringWithNumber(3572,0.0F);
			QueueDisplayStringWithNumber(3573,0.0F);
			QueueUnblockTouchEvent();
		}
		else
		{
			QueueDisplayStringWithNumber(3574,0.0F);
		}
	}
	
	public override void Interact(UnityEngine.RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		QueueDisplayStringWithNumber(3575,0.0F);
	}
}
