/*
 * Examining faces the tea shop and shows two lines. Interacting shows only text 5026, without
 * turning or walking Nelly.
 */
using UnityEngine;
public class ShantyTownTeaShopScript : ObjectInteractive
{
    public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
    {
        NellyLookingDirectionTowardsThisObject();
        QueueDisplayStringWithNumber(3690);
        QueueDisplayStringWithNumber(3691);
    }
    public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
    {
        QueueDisplayStringWithNumber(5026);
    }
}
