/*
 * Workshop junk pile that answers Examine and Interact with one queued line each; only Examine
 * turns Nelly toward it.
 */
using UnityEngine;

public class WorkshopJunkScript : ObjectInteractive
{
    public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
    {
        NellyLookingDirectionTowardsThisObject();
        QueueDisplayStringWithNumber(3409);
    }

    public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
    {
        QueueDisplayStringWithNumber(3410);
    }
}
