using UnityEngine;

/// <summary>
/// Deck prop with one look line and one use line.
/// </summary>
public class HeartlessDeckScript : ObjectInteractive
{

    public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
    {
        NellyLookingDirectionTowardsThisObject();
        QueueDisplayStringWithNumber(4151); 
    }


    /// <summary>
    /// Line 4152 is also used by the island prop.
    /// </summary>
    public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
    {
        QueueDisplayStringWithNumber(4152); 
    }
}
