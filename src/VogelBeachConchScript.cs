/*
 * Lets Nelly take the conch. Interact walks her to it and blocks touch. It then queues a sequence
 * that steps the Zzz object through its animations, crouches her and shows three lines. Finally it
 * adds this object to the inventory without animating, hides Zzz and unblocks touch.
 */
using UnityEngine;

public class VogelBeachConchScript : ObjectInteractive 
{
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName) 
	{
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(3378);
		QueueDisplayStringWithNumber(3379);
	}

	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		MoveNellyToPosition(new Vector3(3.912f,-3.354559f,21.9f), true);
		QueueBlockTouchEvent();
		QueueAnimationForProtagonist("Upward");
		
		QueueDisplayStringWithNumber(3380);
		QueueWait(0.1f);
		// Zzz steps through Interact, ModifiedInteract and back to Interact, with short waits
		// before the crouch.
		QueueAnimationWithNameForObjectName("Interact", "Zzz");
		QueueWait(0.1f);
		QueueAnimationWithNameForObjectName("ModifiedInteract", "Zzz");
		QueueWait(0.5f);
		QueueCrouchAnimation();
		
		QueueAnimationWithNameForObjectName("Interact", "Zzz");
		QueueWait(0.5f);
		QueueDisplayStringWithNumber(3381);
		QueueDisplayStringWithNumber(3382);
		QueueAnimationForProtagonist("Downward");
		QueueDisplayStringWithNumber(3383);
		CollectToInventoryWithoutAnimating();
		QueueMakeInvisibleByName("Zzz");
		
		QueueUnblockTouchEvent();
	}
}
