using UnityEngine;

/// <summary>
/// Island hotspot. SetIsland enables its collider during cutscene 7.
/// </summary>
public class HeartlessIslandScript : ObjectInteractive
{
    public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
    {
        NellyLookingDirectionTowardsThisObject();
        QueueDisplayStringWithNumber(5098);
    }

    public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
    {
        // This shares line 4152 with the deck prop.
        QueueDisplayStringWithNumber(4152);
    }
}
