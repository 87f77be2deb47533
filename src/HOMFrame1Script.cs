/*
 * Examining shows string 4016 until "monoLove" is set, then strings 4017 and 4018. Using it walks
 * Nelly to (-0.54, -0.87), faces her LeftUpward and shows string 4033.
 */
using UnityEngine;

public class HOMFrame1Script : ObjectInteractive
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
            QueueDisplayStringWithNumber(4017);
            QueueDisplayStringWithNumber(4018);
        }
	}

	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
        MoveNellyToPosition (new Vector3 (-0.54f, -0.87f, 21f));
        QueueAnimationForProtagonist("LeftUpward");
        QueueDisplayStringWithNumber(4033);
    }
}
