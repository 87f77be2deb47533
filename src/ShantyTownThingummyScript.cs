/*
 * Examining faces Nelly toward the object and shows text 3668. Interacting shows text 3669 without
 * turning her.
 */
using UnityEngine;
public class ShantyTownThingummyScript : ObjectInteractive
{
    public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
    {
        NellyLookingDirectionTowardsThisObject();
        QueueDisplayStringWithNumber(3668);
    }
    public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
    {
        QueueDisplayStringWithNumber(3669);
    }
}
