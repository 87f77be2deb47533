/*
 * Examine shows string 3440 before Nelly walks up, then turns her toward the name for string 3441.
 * Interact only shows string 3442.
 */
using UnityEngine;

public class GroatHarbourShipsNameScript : ObjectInteractive 
{
    public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
    {        
        QueueDisplayStringWithNumber(3440);
        MoveNellyToPosition(new Vector3(-0.02406086f, -3.940047f, 21.9f));
        NellyLookingDirectionTowardsThisObject ();        
        QueueDisplayStringWithNumber(3441);
    }

    public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
    {
        QueueDisplayStringWithNumber(3442);
    }
}
