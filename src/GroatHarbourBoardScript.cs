/*
 * Sends Nelly up the board to level 37, by interacting or by using any item whose name contains
 * cloth. GroatHarbourBG returns her to the same spot, facing up.
 */
using UnityEngine;
using System;

public class GroatHarbourBoardScript : ObjectInteractive 
{
	
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(3436);
	}
	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		// Any path or animation in progress is cleared before the walk to the board.
		theCalls.ClearPathAndAnimations();
		MoveNellyToPosition(new Vector3(-8.57f, -5.41f, 21.5f));
		QueueAnimationForProtagonist("Upward");
		QueueDisplayStringWithNumber(3435);
		QueueWait(0.2f);
		QueueLevelLoad(37);
		
	}
	public override void InteractInventory(RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory)
	{
		// Matching ignores case and position in the name; usedWithCloth is set immediately.
		if (activeInventory.IndexOf("cloth", StringComparison.OrdinalIgnoreCase) >= 0)
		{
			MoveNellyToPosition(new Vector3(-8.57f, -5.41f, 21.5f));
			QueueAnimationForProtagonist("Upward");
			SetFlag("usedWithCloth", true);
			QueueLevelLoad(37);
		}
		else
		{
			base.InteractInventory(hit, posAName, activeInventory);
		}
	}
	public override void InteractSebastian(RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory)
	{
		QueueDisplayStringWithNumber(5053); 
	}
}
