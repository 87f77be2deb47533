/*
 * Scripts the exit toward the village. While snowbirdAttacked is unset, interacting queues a scene
 * in which the Snowbird appears and walks in, and unless snowbirdSoothed is set, it attacks and
 * snowbirdAttacked is set. After an attack, a refusal line plays until snowbirdHealed is set; then
 * Nelly walks off and level 31 loads.
 */
using UnityEngine;

public class ClearingVillageScript : ObjectInteractive
{
	
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		QueueDisplayStringWithNumber(4306);
	}
	
	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		// When the bird is soothed, snowbirdAttacked is never set, so this branch replays on every
		// interaction.
		if(!GetFlag("snowbirdAttacked"))
		{
			MakeVisible("Clickcatchers");
			
			MoveNellyToPosition(new Vector3(0.86F, -4.96F, 21.99F), true);
			QueueBlockTouchEvent();
			
			QueueAnimationForProtagonist("Right");
			QueueWait(0.1F);
			QueueDisplayStringWithNumber(4307);
			
			
			GameObject go = theCalls.GameObjectFind("Snowbird");
			// The bird is shown and moved only if an object named Snowbird exists, but the
			// animation after the wait is queued either way.
			if(go)
			{
				QueueMakeVisibleByName("Snowbird");
				MoveNPCFromPositionToGoal(new Vector3(5.4F, -4.98F, 21F), go, 1F);
			}
			QueueWait(0.1F);
			QueueAnimationWithNameForObjectName("LeftDownward", "Snowbird");
		
			if(!GetFlag("snowbirdSoothed"))
			{
				QueueAnimationForProtagonist("RightDownward");
				QueueWait(0.5F);
				QueueDisplayStringWithNumber(4308);
				QueueDisplayStringWithNumber(4309);
				QueueDisplayStringWithNumber(4310);
				QueueWait(0.4F);
				QueueDisplayStringWithNumber(4311);
				QueueSetFlag("snowbirdAttacked", true);
			}
			else
				QueueAnimationWithNameForObjectName("SecondModifiedInteract", "Snowbird");
			QueueUnblockTouchEvent();
		}
		else
		{
			// Here snowbirdAttacked is always true, so only snowbirdHealed decides the branch.
			if(GetFlag("snowbirdAttacked")&&!GetFlag("snowbirdHealed"))
				QueueDisplayStringWithNumber(4312);
			else
			{
				MoveNellyToPosition(new Vector3(9.006404F, -4.146876F, 21f), true);
				QueueSetFlag("ericGone", false);
				QueueAnimationForProtagonist("Right");
				QueueLevelLoad(31);
			}
		}
	}
}
