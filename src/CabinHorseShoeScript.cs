/*
 * Examining turns the protagonist toward the object and queues a message. Interacting queues a
 * message, walks over and plays a reach animation, then adds Horseshoe to the inventory. It also
 * hides the object and sets HorseshoeInvisible, all with touches blocked.
 */
using UnityEngine;

public class CabinHorseShoeScript : ObjectInteractive {

	public CabinHorseShoeScript() {}

	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName) {
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(3286);
	}

	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName) {
		QueueBlockTouchEvent();
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(3285);

		MoveNellyToPosition(new Vector3(-0.71f,-4.11f,21.9f),false);
		QueueAnimationForProtagonist("UpwardLeft");
		QueueWait(0.1f);
		QueueAnimationForProtagonist("MAlt3");
		QueueWait(0.5f);

		QueuePlop();
		CollectToInventory("Horseshoe");
		QueueMakeInvisibleByName("Horseshoe");
		QueueSetFlag("HorseshoeInvisible",true);
		QueueWait(0.4f);
		QueueAnimationForProtagonist("Downward");
        QueueUnblockTouchEvent();
    }
}
