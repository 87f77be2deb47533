/*
 * Examining turns Nelly toward the brush and shows text 3323. Interacting shows text 3324 without
 * turning her.
 */
using UnityEngine;
public class StallsBrushScript : ObjectInteractive
{
    public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
    {
        NellyLookingDirectionTowardsThisObject();
        QueueDisplayStringWithNumber(3323);
    }
    public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
    {
        QueueDisplayStringWithNumber(3324);
    }
}
