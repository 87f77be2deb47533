/*
 * Examining shows string 4016 until "monoShame" is set, then strings 4031 and 4032. Using it walks
 * Nelly to (2.56, -4.51), faces her RightUpward and shows string 4033.
 */
using UnityEngine;

public class HOMFrame9Script : ObjectInteractive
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
            QueueDisplayStringWithNumber(4031);
            QueueDisplayStringWithNumber(4032);
        }
	}

	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
        MoveNellyToPosition (new Vector3 (2.56f, -4.51f, 21f));
        QueueAnimationForProtagonist("RightUpward");
        QueueDisplayStringWithNumber(4033);
	}
}
