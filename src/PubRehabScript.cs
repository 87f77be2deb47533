/// <summary>
/// Examining the rehab object queues two lines, and interacting walks Nelly to a fixed spot and
/// opens the dRehab_root dialogue. Using the Word List on it walks her to the same spot, plays two
/// lines and opens dRehab_story instead. Any other inventory item gets one refusal line, and
/// Sebastian's interaction queues two lines.
/// </summary>
public class PubRehabScript : ObjectInteractive
{
	public override void Examine(UnityEngine.RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(2764,0.0F);
		QueueDisplayStringWithNumber(2765,0.0F);
	}
	
	public override void Interact(UnityEngine.RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		MoveNellyToPosition(new UnityEngine.Vector3(-2.49f,-4.51f,21.99f),true);
		QueueAnimationForProtagonist("RightUpward");
		QueueDoDialogue("dRehab_root");
	}
	
	public override void InteractInventory(UnityEngine.RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory)
	{
		if(activeInventory.Equals("Word List"))
		{
			MoveNellyToPosition(new UnityEngine.Vector3(-2.49f,-4.51f,21.99f),true);
			// Touch stays blocked through the animation and both lines, and is unblocked just
			// before the dialogue is queued.
			QueueBlockTouchEvent();
			QueueAnimationForProtagonist("RightUpward");
			ResetActiveItemInInventory();
			QueueDisplayStringWithNumber(1263,0.0F);
			QueueDisplayStringWithNumber(1264,0.0F);
			QueueUnblockTouchEvent();
			QueueDoDialogue("dRehab_story");
		}
		else
		{
			QueueDisplayStringWithNumber(2767,0.0F);
		}
	}
	
	public override void InteractSebastian(UnityEngine.RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory)
	{
		QueueDisplayStringWithNumber(4664,0.0F);
		QueueDisplayStringWithNumber(4665,0.0F);
	}
}
