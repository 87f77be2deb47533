/*
 * Handles the cabin door. Examining shows string 3443, and using it depends on two flags. Before
 * "santOpen" is set, Nelly only reaches up and gets string 3444. After that, the first use plays a
 * kick sequence with input blocked that opens the door, and every use loads level 10.
 */
using UnityEngine;

public class GroatHarbourCabinDoorScript : ObjectInteractive 
{
    public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
    {
        NellyLookingDirectionTowardsThisObject ();
        QueueDisplayStringWithNumber(3443);
    }

    public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
    {
        if (!GetFlag ("santOpen")) {
			MoveNellyToPosition (new Vector3(0.52f, -1.52f, 21.9f), true);
			QueueAnimationForProtagonist ("LeftUpward");
			QueueInteractAnimation ();
            QueueDisplayStringWithNumber(3444);
        } else {
            if (!GetFlag("santDoorOpened")) {
				MoveNellyToPosition (new Vector3(0.52f, -1.52f, 21.9f), true);
				QueueBlockTouchEvent ();
				QueueAnimationForProtagonist ("LeftUpward");
                QueueWait(0.2f);
                QueueDisplayStringWithNumber(3445);
				QueueWait (0.3f);
				QueueAnimationForProtagonist ("KickDoor");
				QueueWait (0.4f);
				QueueDoSoundEffect ("metal_impact");
				QueueWait (0.2f);
				QueueDoSoundEffect ("door_metal_big_open");
				QueueMakeOnlyVisibleByName ("Cabin Door");
				QueueAnimationForProtagonist ("Idle");
				// SetFlag is called directly when Interact runs, not queued, so the kick branch is
				// taken only on the first use.
				SetFlag ("santDoorOpened", true);
				ActivateExitToLevel ("Cabin Door", 10);
				QueueWait (0.1f);
				QueueUnblockTouchEvent ();
            }
            else
            {
				MoveNellyToPosition (new Vector3(0.52f, -1.52f, 21.9f), true);
				QueueAnimationForProtagonist ("LeftUpward");
            }
        // Both "santOpen" branches reach this level load, whether after the kick or after the
        // plain walk.
        QueueLevelLoad(10);
        }
    }
}
