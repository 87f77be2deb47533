/*
 * Examining shows string 3446. Using it walks Nelly to (7.58, -2.52) and then loads level 11.
 */
using UnityEngine;

public class GroatHarbourPromenadeScript : ObjectInteractive 
{
    public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
    {
        NellyLookingDirectionTowardsThisObject ();
        QueueDisplayStringWithNumber(3446);
    }

    public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
    {
        MoveNellyToPosition(new Vector3(7.58f, -2.52f, 21.9f), true);
        QueueLevelLoad(11);
    }
}
