/*
 * Examining faces the entrance and shows text 3667. Interacting walks Nelly to a fixed point,
 * plays Upward and loads level 18, with no touch blocking around the transition.
 */
using UnityEngine;
public class ShantyTownEntranceScript : ObjectInteractive
{
    public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
    {
        NellyLookingDirectionTowardsThisObject();
        QueueDisplayStringWithNumber(3667);
    }
    public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
    {
        MoveNellyToPosition(new Vector3(-1.55f, -7f, 21.9f), true);
        QueueAnimationForProtagonist("Upward");
        QueueLevelLoad(18);
    }
}
