/*
 * Workshop birdhouses: Examine queues two lines, while Interact turns Nelly toward them, waits
 * half a second, faces her down and queues one line.
 */
using UnityEngine;

public class WorkshopBirdhousesScript : ObjectInteractive
{
    public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
    {
        NellyLookingDirectionTowardsThisObject();
        QueueDisplayStringWithNumber(3399);
        QueueDisplayStringWithNumber(3400);
    }

    public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
    {
        NellyLookingDirectionTowardsThisObject();
        QueueWait(0.5f);
        QueueAnimationForProtagonist("Downward");
        QueueDisplayStringWithNumber(3401);
    }
}
