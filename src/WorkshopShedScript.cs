/*
 * Workshop shed: Examine turns Nelly toward it and starts workshop dialogue 1, while Interact
 * queues one line.
 */
using UnityEngine;

public class WorkshopShedScript : ObjectInteractive
{
    public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
    {
        NellyLookingDirectionTowardsThisObject();
        QueueDoDialogue("8: Workshop", 1);
    }

    public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
    {
        QueueDisplayStringWithNumber(3408);
    }
}
