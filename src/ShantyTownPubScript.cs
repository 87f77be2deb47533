/*
 * Examining faces the pub and shows three lines. Interacting walks Nelly to a fixed point, faces
 * her LeftUpward and shows text 3685. No level is loaded and no flag is changed.
 */
using UnityEngine;
public class ShantyTownPubScript : ObjectInteractive
{
    public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
    {
        NellyLookingDirectionTowardsThisObject();
        QueueDisplayStringWithNumber(3682);
        QueueDisplayStringWithNumber(3683);
        QueueDisplayStringWithNumber(3684);
    }
    public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
    {
        MoveNellyToPosition(new Vector3(3.44f, -7.59f, 21.9f), true);
        QueueAnimationForProtagonist("LeftUpward");
        QueueDisplayStringWithNumber(3685);
    }
}
