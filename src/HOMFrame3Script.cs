/*
 * Examining shows string 4016 until "monoLove" is set, then strings 4020 and 4021. Using it walks
 * Nelly to (-0.54, -0.87), turns her toward the frame and shows string 4033.
 */
using UnityEngine;

public class HOMFrame3Script : ObjectInteractive
{
    public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
            NellyLookingDirectionTowardsThisObject();
        if (!GetFlag("monoLove"))
        {
            QueueDisplayStringWithNumber(4016);
        }
        else
        {
            QueueDisplayStringWithNumber(4020);
            QueueDisplayStringWithNumber(4021);
        }
	}

	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
        MoveNellyToPosition (new Vector3 (-0.54f, -0.87f, 21f));
        NellyLookingDirectionTowardsThisObject();
        QueueDisplayStringWithNumber(4033);
	}
}
