/*
 * Touching this character opens dialogue "dZandt_harbour". The Sebastian interaction shows strings
 * 4649 to 4651 and clears the active item. Interact and Examine are overridden with empty bodies,
 * so they do nothing.
 */
using UnityEngine;

public class GroatHarbourZandtScript : ObjectInteractive 
{
    public override void Touched(RaycastHit hit, PositionAndNameEventArgs posAName)
    {
        QueueDoDialogue("dZandt_harbour");
    }
    public override void InteractSebastian(RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory)
    {
        QueueDisplayStringWithNumber(4649);
        QueueDisplayStringWithNumber(4650);
        QueueDisplayStringWithNumber(4651);
        ResetActiveItemInInventory();
    }

    public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
    {
    }
    public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
    {
    }
}
