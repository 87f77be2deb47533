/*
 * Examining shows string 4016 until "monoFear" is set, then strings 4022 and 4023. Using it walks
 * Nelly to (-3.15, -4.51), turns her toward the frame and shows string 4033.
 */
using UnityEngine;

public class HOMFrame4Script : ObjectInteractive
{
    public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
            NellyLookingDirectionTowardsThisObject();
        if (!GetFlag("monoFear"))
        {
            QueueDisplayStringWithNumber(4016);
        }
        else
        {
            QueueDisplayStringWithNumber(4022);
            QueueDisplayStringWithNumber(4023);
        }
	}

	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
        MoveNellyToPosition (new Vector3 (-3.15f, -4.51f, 21f));
        NellyLookingDirectionTowardsThisObject();
        QueueDisplayStringWithNumber(4033);
	}
}
