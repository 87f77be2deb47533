/*
 * Scripts the courthouse noticeboard. Interacting walks Nelly to it and queues one of ten randomly
 * chosen readings between a block and an unblock of touch events. Each reading is one or more
 * numbered lines; reading 5 also adds a pause and a downward look.
 */
using UnityEngine;

public class CourtHouseNoticeboardScript : ObjectInteractive
{
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(3610);
	}
	
	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		MoveNellyToPosition(new Vector3(-4.567216F, -4.18241F, 21.9F), true);
		QueueBlockTouchEvent();
		NellyLookingDirectionTowardsThisObject();
		// Integer Random.Range excludes its maximum, so rand falls in 1 to 10, each about equally
		// likely.
		int rand = Random.Range(1,11);
		
		if(rand==11)
			rand = 10;
		
		switch(rand)
		{
		case 1:
			QueueDisplayStringWithNumber(4919);
			break;
			
		case 2:
			QueueDisplayStringWithNumber(4920);
			QueueDisplayStringWithNumber(4921);
			break;
			
		case 3:
			QueueDisplayStringWithNumber(4922);
			break;
			
		case 4:
			QueueDisplayStringWithNumber(4923);
			QueueDisplayStringWithNumber(4924);
			break;
			
		case 5:
			QueueDisplayStringWithNumber(4925);
			QueueDisplayStringWithNumber(4926);
			QueueWait(0.5F);
			QueueAnimationForProtagonist("Downward");
			QueueDisplayStringWithNumber(4927);
			break;
			
		case 6:
			QueueDisplayStringWithNumber(4928);
			QueueDisplayStringWithNumber(4929);
			break;
			
		case 7:
			QueueDisplayStringWithNumber(4930);
			QueueDisplayStringWithNumber(4931);
			break;
			
		case 8:
			QueueDisplayStringWithNumber(4932);
			break;
			
		case 9:
			QueueDisplayStringWithNumber(4933);
			QueueDisplayStringWithNumber(4934);
			break;
		
		// Serves rand 10, so each of the ten readings has roughly a one-in-ten chance.
		default:
			QueueDisplayStringWithNumber(4935);
			QueueDisplayStringWithNumber(4936);
			break;
		}
					
		QueueUnblockTouchEvent();
	}
}
