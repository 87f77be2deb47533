/*
 * Workshop stairs: Examine turns Nelly toward them and queues one line, while Interact queues two
 * lines without turning her.
 */
using UnityEngine;

public class WorkshopStairsScript : ObjectInteractive
{
    public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
    {
        NellyLookingDirectionTowardsThisObject();
        QueueDisplayStringWithNumber(3402);
    }

    public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
    {
        QueueDisplayStringWithNumber(3403);
        QueueDisplayStringWithNumber(3404);
    }
}
