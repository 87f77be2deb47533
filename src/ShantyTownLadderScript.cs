/*
 * Controls the rope ladder through the ropeLadder flag. Without the flag, interaction only shows
 * two lines; with it, interaction loads level 21. Using the Sebastian item plays a blocked scene
 * that sets ropeLadder and foundTreehouse and then loads level 21 itself.
 * ShantyTownTreehouseScript forwards its calls here.
 */
using UnityEngine;
public class ShantyTownLadderScript : ObjectInteractive
{
    public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
    {
        NellyLookingDirectionTowardsThisObject();
        QueueDisplayStringWithNumber(3670);
    }
    public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
    {
        if (!GetFlag("ropeLadder"))
        {
            NellyLookingDirectionTowardsThisObject();
            QueueDisplayStringWithNumber(3671);
            QueueDisplayStringWithNumber(3672);
        }
        else
        {
            QueueLevelLoad(21);
        }
    }
    public override void InteractInventory(RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory)
    {
        // This is an exact, case-sensitive match. ropeLadder is not tested, so using Sebastian
        // again replays the whole scene. Every other item gets text 3678.
        if (activeInventory.Equals("Sebastian"))
        {
            QueueBlockTouchEvent();
            ResetActiveItemInInventory();
            QueueDisplayStringWithNumber(3673);
            QueueDisplayStringWithNumber(3674);
            QueueDisplayStringWithNumber(3675);
            QueueDisplayStringWithNumber(3676);
            QueueAnimationWithNameForObjectName("Interact", "Sebastian");
            QueueWait(3.6f);
            // Both flags are queued after the 3.6 s Sebastian wait and before the Ropeladder
            // animation plays.
            QueueSetFlag("ropeLadder", true);
            QueueSetFlag("foundTreehouse", true);
            QueueAnimationWithNameForObjectName("Interact", "Ropeladder");
            QueueWait(1f);
            QueueDisplayStringWithNumber(3677);
            QueueWait(1f);
            QueueLevelLoad(21);
        }
        else
        {
            QueueDisplayStringWithNumber(3678);
        }
    }
}
