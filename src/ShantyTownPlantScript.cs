/*
 * Examine-only object: turns Nelly toward the plant and shows texts 3692 and 3693 in order.
 */
using UnityEngine;
public class ShantyTownPlantScript : ObjectInteractive
{
    public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
    {
        NellyLookingDirectionTowardsThisObject();
        QueueDisplayStringWithNumber(3692);
        QueueDisplayStringWithNumber(3693);
    }
}
