/*
 * Workshop pictures: Examine queues one line, while Interact turns Nelly toward them, queues a
 * line, faces her down and queues a second.
 */
using UnityEngine;

public class WorkshopPicturesScript : ObjectInteractive
{
    public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
    {
        NellyLookingDirectionTowardsThisObject();
        QueueDisplayStringWithNumber(3396);
    }

    public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
    {
        NellyLookingDirectionTowardsThisObject();
        QueueDisplayStringWithNumber(3397);
        QueueAnimationForProtagonist("Downward");
        QueueDisplayStringWithNumber(3398);
    }
}
