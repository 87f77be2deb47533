/*
 * Handles the whiskey prop. Interact plays Nelly's and the prop's animations. It then opens
 * dialogue "dWhiskey_root" until "propsWork" is set, and afterwards shows strings 2753 and 2754.
 * Giving an item whose name contains "whisky" plays a long scene with input blocked: a throw, seat
 * animations, creaks and a clock wipe. The scene then sets "propsWork" and removes "Whisky" from
 * the inventory. Any other item shows string 2761.
 */
using UnityEngine;

public class GroatHarbourWhiskeyScript : ObjectInteractive 
{
    public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
    {
        NellyLookingDirectionTowardsThisObject ();
        QueueDisplayStringWithNumber(2752);
    }

    public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
    {
		MoveNellyToPosition (new Vector3 (1.52f, -4.46f, 21.9f), true);
		QueueAnimationWithNameForObjectName ("Alt1", "Whiskey");
        QueueAnimationForProtagonist("RightDownward");
        QueueWait(0.2f);
        QueueAnimationForProtagonist("SMAlt1");
        if (!GetFlag("propsWork"))
        {
            QueueDoDialogue("dWhiskey_root");
        }
        else
        {
            QueueDisplayStringWithNumber(2753);
            QueueDisplayStringWithNumber(2754);
            QueueAnimationForProtagonist("SMAlt3");
        }
    }
    public override void InteractInventory(RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory)
    {
        // Case-insensitive substring match: "WHISKY" or "Old Whisky" matches, but "Whiskey" does
        // not, because it lacks the letters "whisky".
        if (activeInventory.IndexOf("whisky", System.StringComparison.OrdinalIgnoreCase) >= 0)
        {
			MoveNellyToPosition (new Vector3 (1.52f, -4.46f, 21.9f), true);
            QueueBlockTouchEvent();
            QueueAnimationForProtagonist("RightDownward");
            QueueWait(0.2f);
			QueueAnimationWithNameForObjectName ("Alt1", "Whiskey");
            QueueAnimationForProtagonist("SMAlt1");
            QueueDisplayStringWithNumber(2755);
            QueueWait(1f);
            QueueAnimationForProtagonist("SecondModifiedAppear");
            // Waits exactly the length of "NellyThrow", read when this method runs, so Idle starts
            // as the throw ends.
            QueueWait(theCalls.GetDurationOfAnimation("NellyThrow"));
            QueueAnimationForProtagonist("Idle");
            QueueWait(2.5f);
            QueueDisplayStringWithNumber(2756);
            QueueWait(0.5f);
            QueueDisplayStringWithNumber(2757);
            QueueDisplayStringWithNumber(2758);
			QueueAnimationWithNameForObjectName ("SecondModifiedInteract", "SeatWithWhiskey");
			// Creak is queued by name, so the sound plays right after the seat animation, both
			// here and again after the wipe.
			QueueInvokeInThisObject ("Creak");
            QueueWait(1f);
            QueueClockWipeOut(1f);
            QueueWait(1.5f);
            QueueClockWipeIn(1f);
            QueueWait(1f);
			QueueAnimationWithNameForObjectName ("Interact", "SeatWithWhiskey");
			QueueInvokeInThisObject ("Creak");
 			QueueWait(2f);
            QueueDisplayStringWithNumber(2759);
            QueueDisplayStringWithNumber(2760);
            QueueAnimationForProtagonist("SMAlt3");
            // From now on, Interact takes its second branch.
            QueueSetFlag("propsWork", true);
            theCalls.QueueRemoveFromInventory("Whisky");
            QueueUnblockTouchEvent();
        }
        else
        {
            QueueDisplayStringWithNumber(2761);
        }
    }
    void Creak() //called after some time (QueueInvoke) in InteractInventory whisky
    {
		DoSound("metalCreakSound_1", "SeatWithWhiskey");
    }
    /// <summary>
    /// Shows strings 4657 to 4660, then clears the active item.
    /// </summary>
    public override void InteractSebastian(RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory)
    {
        QueueDisplayStringWithNumber(4657);
        QueueDisplayStringWithNumber(4658);
        QueueDisplayStringWithNumber(4659);
        QueueDisplayStringWithNumber(4660);
        ResetActiveItemInInventory();
    }
}
