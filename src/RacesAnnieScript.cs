/// <summary>
/// Examining Annie queues one line. Interacting walks Nelly to her with touch blocked and plays one
/// of two conversations, and both report the Local Colour achievement. The first plays unless
/// admiralWonRace is set or both habernaraShoed and fouDoped are, and its lines depend on earlier
/// talks and metWoeBeGone. Six named items get a fixed two-line reply, and any other item goes to
/// the base handler.
/// </summary>
public class RacesAnnieScript : ObjectInteractive
{
	public override void Examine(UnityEngine.RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(4520,0.0F);
	}
	
	public override void Interact(UnityEngine.RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		if(!GetFlag("admiralWonRace") && (!GetFlag("habernaraShoed") || !GetFlag("fouDoped")))
		{
			MoveNellyToPosition(new UnityEngine.Vector3(-2.05f, -3.85f, 21.4f), true);
			QueueBlockTouchEvent();
			QueueAnimationForProtagonist("LeftDownward");
			QueueDisplayStringWithNumber(4513,0.0F);
			if(GetFlag("spokenToAnnieBefore") && !GetFlag("fouDoped"))
				QueueDisplayStringWithNumber(4515,0.0F);
			else
				QueueDisplayStringWithNumber(4514,0.0F);
			if(GetFlag("metWoeBeGone"))
			{
				QueueDisplayStringWithNumber(4516,0.0F);
				QueueDisplayStringWithNumber(4517,0.0F);
			}
			QueueWait(0.2f);
			QueueAnimationWithNameForObjectName("SecondModifiedIdle", "Annie(backer)");
			// Queued, so spokenToAnnieBefore changes only after this conversation has played.
			QueueSetFlag("spokenToAnnieBefore",true);
			QueueReportAchievement("Local Colour");
			QueueUnblockTouchEvent();
		}
		else
		{
			MoveNellyToPosition(new UnityEngine.Vector3(-2.05f, -3.85f, 21.4f), true);
			QueueBlockTouchEvent();
			QueueAnimationForProtagonist("LeftDownward");
			QueueDisplayStringWithNumber(4519,0.0F);
			QueueWait(0.2f);
			QueueAnimationWithNameForObjectName("SecondModifiedIdle", "Annie(backer)");
			QueueAnimationForProtagonist("Downward");
			QueueWait(0.5f);
			QueueDisplayStringWithNumber(4518,0.0F);
			QueueReportAchievement("Local Colour");
			QueueUnblockTouchEvent();
		}
	}
	
	public override void InteractInventory(UnityEngine.RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory)
	{
		if(activeInventory.Equals("Crab") || activeInventory.Equals("Houston") || activeInventory.Equals("Tincture") || activeInventory.Equals("Wheatgrass") || activeInventory.Equals("Scotch") || activeInventory.Equals("Hot Scotch"))
		{
			QueueDisplayStringWithNumber(4972,0.0F);
			QueueDisplayStringWithNumber(4973,0.0F);
		}
		else
			base.InteractInventory(hit, posAName, activeInventory);
	}
}
