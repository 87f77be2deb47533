/// <summary>
/// Examine turns Nelly to the swords and adds a second line while gotSword is unset. Interact is
/// refused below y = 0 in a two-storey layout; otherwise Nelly walks up with touch blocked. Before
/// underAttack, the first try plays lines with the alarm lights switched on and then off, and later
/// tries play one line. During the attack she collects the rapier, and after that a final line
/// plays.
/// </summary>
public class QuartermasterSwordsScript : ObjectInteractive
{
	public override void Examine(UnityEngine.RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(3544,0.0F);
		if(!GetFlag("gotSword"))
		{
			QueueDisplayStringWithNumber(3545,0.0F);
		}
	}
	
	public override void Interact(UnityEngine.RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		MoveObject nmo = theCalls.GetNellyMover();
		if(theAppInfos.twoStoreysInQM && nmo != null && nmo.GetPosition().y < 0f)
		{
			QueueDisplayStringWithNumber(3546,0.0F);
		}
		else
		{
			MoveNellyToPosition(new UnityEngine.Vector3(0.744f,0.7617838f,21f), true);
			QueueBlockTouchEvent();
			QueueAnimationForProtagonist("Upward");
			QueueDisplayStringWithNumber(3547,0.0F);
			if(!GetFlag("underAttack"))
			{
				if(!GetFlag("talkSword"))
				{
					QueueHalflongInteractAnimation();
					// talkSword is set from the queue, so the first-try branch is chosen whenever
					// it is still false at the time Interact runs.
					QueueSetFlag("talkSword",true);
					
					QueueInvokeInFunctionCalls("ActivateAlarmLights");
					QueueDisplayStringWithNumber(3548,0.0F);
					QueueAnimationForProtagonist("LeftDownward");
					QueueDisplayStringWithNumber(3549,0.0F);
					QueueDisplayStringWithNumber(3550,0.0F);
					QueueDisplayStringWithNumber(3551,0.0F);
					QueueInvokeInFunctionCalls("DeactivateAlarmLights");
				}
				else
				{
					QueueDisplayStringWithNumber(4735,0.0F);
				}
			}
			else if(!GetFlag("gotSword"))
			{
				QueueHalflongInteractAnimation();
				QueuePlop();
				QueueMakeInvisibleByName("Rapier");
				CollectToInventory("Rapier");
				// The rapier is collected at once while gotSword is queued; QuartermasterBG hides
				// the rapier on start once the flag is set.
				QueueSetFlag("gotSword",true);
				QueueWait(0.5f);
				QueueAnimationForProtagonist("LeftDownward");
				QueueWait(0.1f);
				QueueDisplayStringWithNumber(3552,0.0F);
				QueueWait(0.1f);
				QueueAnimationForProtagonist("Downward");
				QueueWait(0.1f);
				QueueDisplayStringWithNumber(3553,0.0F);
				QueueDisplayStringWithNumber(3554,0.0F);
			}
			else
			{
				QueueDisplayStringWithNumber(2831,0.0F);
			}
			QueueUnblockTouchEvent();
		}
	}
}
