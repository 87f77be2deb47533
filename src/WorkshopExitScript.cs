/*
 * Leaves the workshop: touching the exit walks Nelly to x -12 and queues loading level 7, and the
 * empty overrides give Examine and Interact no response.
 */
using UnityEngine;

public class WorkshopExitScript : ObjectInteractive
{
    public override void Touched(RaycastHit hit, PositionAndNameEventArgs posAName)
    {
        MoveNellyToPosition(new Vector3(-12f, -5.43f, 21.5f), true);
        QueueLevelLoad(7);
    }

    public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
    {
    }

    public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
    {
    }
}
