/*
 * Guards the area under the portrait until allowedSeeGroat is set. Every kind of click routes to
 * Touched, which stops Nelly, has Enid turn her away with a short exchange, and walks Nelly back
 * left. Once the flag is set, every handler here does nothing.
 */
using UnityEngine;

public class GroatChambersUnderPortrait : ObjectInteractive 
{
	

	public override void Touched(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		if (!GetFlag("allowedSeeGroat"))
		{
			Vector3 firstPos = new Vector3(-8.499474f, -4.628384f, 21.9f);
			GameObject nelly = theCalls.FindProtagonist();
			if (nelly)
			{
				float x = nelly.transform.position.x;
				// Right of the guard point, Nelly is stopped at once where she stands; otherwise
				// she first walks to it. For example, x = -5 stops her in place, while x = -9
				// walks her to -8.499.
				if (x > -8.499f)
				{
					firstPos = new Vector3(x, -4.628384f, 21.9f);
					theCalls.ClearPathAndAnimations();
					theCalls.BlockTouchEvents();
				}
				else
				{
					MoveNellyToPosition(firstPos, true);
					QueueBlockTouchEvent();
				}
			}
			else
			{
				MoveNellyToPosition(firstPos, true);	
				QueueBlockTouchEvent();
			}
			// An ongoing distraction is ended first: Enid's subtitles are disabled through
			// TurnOffTimer, she returns to idle, and enidDistracted is cleared.
			if (GetFlag("enidDistracted"))
			{
				QueueInvokeInThisObject("TurnOffTimer");
				QueueAnimationWithNameForObjectName("ModifiedIdle", "Enid");
				QueueWait(1f);
				QueueSetFlag("enidDistracted", false);
			}	
			QueueAnimationWithNameForObjectName("Alt3", "Enid");
			QueueWait(0.2f);
	
			QueueDisplayStringWithNumber(3648);
			QueueWait(1f);
			NellyLookingDirectionTowardsObject("Enid");
			
			QueueDisplayStringWithNumber(3649);
			QueueWait(0.1f);
			QueueDisplayStringWithNumber(3650);
			QueueDisplayStringWithNumber(3651);
			QueueWait(0.1f);
			QueueAnimationWithNameForObjectName("MAlt1", "Enid");
			
			
			
			MoveNellyToPosition(new Vector3(-10.00857f, -4.349285f, 21.9f));
			QueueAnimationForProtagonist("Downward");
			QueueDisplayStringWithNumber(3652);
			
			QueueUnblockTouchEvent();
		}
	}
	public void TurnOffTimer()
	{
		GameObject gob = theCalls.GameObjectFind("Enid");
		if (gob)
		{
			GroatChambersEnidScript script = gob.GetComponent<GroatChambersEnidScript>();
			if (script)
			{
				script.DisableSubtitles();
			}
		}
	}
	
	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		
		Touched(hit,posAName);
	}
	
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		
		Touched(hit,posAName);
	}
	public override void InteractSebastian(RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory)
	{
		
		Touched(hit,posAName);
	}
	public override void InteractInventory(RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory)
	{
		
		Touched(hit,posAName);
	}
}
