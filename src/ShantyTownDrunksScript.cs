/*
 * Examining or interacting turns Nelly toward the drunks and shows text 2930 or 2931. The
 * Sebastian interaction shows text 4974 without turning her and ignores the active inventory item
 * it receives.
 */
using UnityEngine;
public class ShantyTownDrunksScript : ObjectInteractive
{
    public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
    {
        NellyLookingDirectionTowardsThisObject();
        QueueDisplayStringWithNumber(2930);
    }
    public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
    {
        NellyLookingDirectionTowardsThisObject();
        QueueDisplayStringWithNumber(2931);
    }
    public override void InteractSebastian(RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory)
    {
        QueueDisplayStringWithNumber(4974);
    }
}
