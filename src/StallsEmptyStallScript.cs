/*
 * Examining faces the stall and shows two lines. Interacting walks Nelly to the stall and faces
 * her RightUpward for text 3318. After 0.5 s she turns Downward, and after a further 0.1 s text
 * 3319 appears. No flags or items change.
 */
using UnityEngine;
public class StallsEmptyStallScript : ObjectInteractive
{
    public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
    {
        NellyLookingDirectionTowardsThisObject();
        QueueDisplayStringWithNumber(3316);
        QueueDisplayStringWithNumber(3317);
    }
    public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
    {
        MoveNellyToPosition(new Vector3(-5.47f, -2.97f, 21.9f), true);
        QueueAnimationForProtagonist("RightUpward");
        QueueDisplayStringWithNumber(3318);
        QueueWait(0.5f);
        QueueAnimationForProtagonist("Downward");
        QueueWait(0.1f);
        QueueDisplayStringWithNumber(3319);
    }
}
