/*
 * Examining faces the promenade and shows text 3653. Interacting walks Nelly to a fixed point,
 * plays Upward and loads level 11.
 */
using UnityEngine;
public class ShantyTownPromenadeScript : ObjectInteractive
{
    public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
    {
        NellyLookingDirectionTowardsThisObject();
        QueueDisplayStringWithNumber(3653);
    }
    public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
    {
        MoveNellyToPosition(new Vector3(-11.55113f, -5.477691f, 21.9f), true);
        QueueAnimationForProtagonist("Upward");
        QueueLevelLoad(11);
    }
}
