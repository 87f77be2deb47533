/*
 * Lets the player examine the occupied bed, with Nelly turning toward it, or interact with it;
 * each shows one line.
 */
using UnityEngine;

public class HeartlessBedScript : ObjectInteractive
{

    public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
    {
        NellyLookingDirectionTowardsThisObject();
        QueueDisplayStringWithNumber(4132);
    }


    public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
    {
        QueueDisplayStringWithNumber(4133);
    }
}
