/*
 * Lets Nelly examine the Ptarmigan, or walk up to it and start the dPtarmigan_root dialogue, with
 * fixed lines when Sebastian is used on it.
 */
using UnityEngine;

public class GBeachPtarmiganScript : ObjectInteractive
{
    public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
    {
        NellyLookingDirectionTowardsThisObject();
        QueueDisplayStringWithNumber(2956);
    }

    public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
    {
        MoveNellyToPosition(new Vector3(-7.17f, -4.28f, 21.5f), true);

        // Only the greeting line falls inside the blocked span; the unblock is queued before the
        // dialogue starts.
        QueueBlockTouchEvent();
        QueueAnimationForProtagonist("RightUpward");
        QueueDisplayStringWithNumber(2957);
        QueueUnblockTouchEvent();
        QueueDoDialogue("dPtarmigan_root", 1);
    }

	public override void InteractSebastian (RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory)
	{
		QueueDisplayStringWithNumber (4721);
		QueueDisplayStringWithNumber (4722);
		QueueDisplayStringWithNumber (4723);
	}
}
