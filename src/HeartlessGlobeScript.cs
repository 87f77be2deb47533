/*
 * Only Examine is overridden, so interacting with the globe falls back to the base class
 * behaviour.
 */
using UnityEngine;

public class HeartlessGlobeScript : ObjectInteractive
{

    public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
    {
        NellyLookingDirectionTowardsThisObject();
        QueueDisplayStringWithNumber(4136); 
        QueueDisplayStringWithNumber(4137); 
    }
}
