/*
 * Examining turns Nelly toward the shingle and shows four lines, with a Downward turn and 0.1 s
 * pauses between them. Interacting shows two lines around a Downward turn. Neither changes flags
 * or inventory.
 */
using UnityEngine;
public class ShantyTownShingleScript : ObjectInteractive
{
    public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
    {
        NellyLookingDirectionTowardsThisObject();
        QueueDisplayStringWithNumber(3661);
        QueueAnimationForProtagonist("Downward");
        QueueWait(0.1f);
        QueueDisplayStringWithNumber(3662);
        QueueWait(0.1f);
        QueueDisplayStringWithNumber(3663);
        QueueDisplayStringWithNumber(3664);
    }
    public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
    {
        NellyLookingDirectionTowardsThisObject();
        QueueDisplayStringWithNumber(3665);
        QueueAnimationForProtagonist("Downward");
        QueueDisplayStringWithNumber(3666);
    }
}
