/*
 * Examine turns Nelly toward the desk and shows two lines; Interact shows two other lines without
 * turning her.
 */
using UnityEngine;

public class HeartlessDeskScript : ObjectInteractive
{

    public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
    {
        NellyLookingDirectionTowardsThisObject();
        QueueDisplayStringWithNumber(4141); 
        QueueDisplayStringWithNumber(4142); 
    }


    public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
    {
        QueueDisplayStringWithNumber(4143); 
        QueueDisplayStringWithNumber(4144); 
    }
}
