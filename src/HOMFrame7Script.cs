/*
 * Examining shows string 4016 until "monoShame" is set, then strings 4027 and 4028. Using it walks
 * Nelly to (2.56, -4.51), turns her toward the frame and shows string 4033.
 */
using UnityEngine;

public class HOMFrame7Script : ObjectInteractive
{
    public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
        NellyLookingDirectionTowardsThisObject();
        if (!GetFlag("monoShame"))
        {
            QueueDisplayStringWithNumber(4016);
        }
        else
        {
            QueueDisplayStringWithNumber(4027);
            QueueDisplayStringWithNumber(4028);
        }
	}

	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
        MoveNellyToPosition (new Vector3 (2.56f, -4.51f, 21f));
        NellyLookingDirectionTowardsThisObject();
        QueueDisplayStringWithNumber(4033);
	}
}
