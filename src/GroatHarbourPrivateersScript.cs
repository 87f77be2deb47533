/*
 * While "talkedPrivateers" is unset, Interact plays an exchange with input blocked. It shows
 * strings 3448 to 3450, plays the Whiskey prop's Alt1 animation and calls "ShowWhiskey", then
 * opens dialogue "9: Groat Harbour" at 3. Later uses show only string 3453.
 */
using UnityEngine;

public class GroatHarbourPrivateersScript : ObjectInteractive 
{
    public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
    {
        NellyLookingDirectionTowardsThisObject ();
        QueueDisplayStringWithNumber(3447);
    }

    public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
    {
        if (!GetFlag("talkedPrivateers")) {
			MoveNellyToPosition (new Vector3 (1.52f, -4.46f, 21.9f), true);
            QueueBlockTouchEvent();
            QueueAnimationForProtagonist("RightDownward");
            QueueDisplayStringWithNumber(3448);
            QueueWait(2f);
            QueueDisplayStringWithNumber(3449);
			QueueAnimationWithNameForObjectName ("Alt1", "Whiskey");
            QueueInvokeInFunctionCalls("ShowWhiskey");
            QueueWait(0.8f);
            QueueAnimationForProtagonist("Downward");
            QueueDisplayStringWithNumber(3450);
            QueueWait(0.2f);
            QueueAnimationForProtagonist("RightDownward");
            QueueAnimationForProtagonist("SMAlt1");
            QueueWait(0.1f);
            // The flag is queued, so it flips in order with the sequence: after the last wait, and
            // before input is unblocked and the dialogue starts.
            QueueSetFlag("talkedPrivateers", true);
            QueueUnblockTouchEvent();
            QueueDoDialogue("9: Groat Harbour", 3);
        }
        else
        {
            QueueAnimationForProtagonist("Downward");
            QueueWait(0.2f);
            QueueDisplayStringWithNumber(3453);
        }

    }
    /// <summary>
    /// Plays Sebastian's own RightDownward animation, shows strings 4692 to 4694, then clears the
    /// active inventory item.
    /// </summary>
    public override void InteractSebastian(RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory)
    {
        QueueAnimationWithNameForObjectName("RightDownward", "Sebastian");
        QueueWait(0.5f);
        QueueDisplayStringWithNumber(4692);
        QueueDisplayStringWithNumber(4693);
        QueueDisplayStringWithNumber(4694);
        ResetActiveItemInInventory();
    }
}
