/*
 * Handles Fou's chocolate stall. Until fouDoped is set, interaction shows two lines and sets Fou
 * to ModifiedIdle; afterwards it shows text 4638. Giving Pills while cheatingAtRace is set plays a
 * long blocked scene with Fou animations and pill sounds, then sets fouDoped and removes the
 * Pills. StallsBG uses fouDoped to pose Fou when the scene starts.
 */
using UnityEngine;
public class StallsChocScript : ObjectInteractive
{
    public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
    {
        NellyLookingDirectionTowardsThisObject();
        QueueDisplayStringWithNumber(3320);
    }
    public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
    {
        if (!GetFlag("fouDoped"))
        {
            MoveNellyToPosition(new Vector3(-0.64f, -3.67f, 21.9f), true);
            QueueAnimationForProtagonist("RightUpward");
            QueueDisplayStringWithNumber(3321);
            QueueDisplayStringWithNumber(3322);
            QueueAnimationWithNameForObjectName("ModifiedIdle", "Fou");
        }
        else
        {
            QueueDisplayStringWithNumber(4638);
        }
    }
    public override void InteractInventory(RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory)
    {
        // Pills and cheatingAtRace are both required, and fouDoped is not tested here. The scene
        // cannot repeat only because it removes the Pills at the end. Every other case gets text
        // 3343.
        if ((activeInventory.Equals("Pills")) && (GetFlag("cheatingAtRace")))
        {
            MoveNellyToPosition(new Vector3(-0.64f, -3.67f, 21.9f), true);
            QueueBlockTouchEvent();
            QueueAnimationForProtagonist("RightUpward");
            QueueDisplayStringWithNumber(3333);
            QAnimForObjectName("SecondModifiedTalk", "Fou");
            QWait(0.8f);
            QueueDisplayStringWithNumber(3334);
            QueueWait(0.3f);
            QueueDoSoundEffect("pills_get");
            QWait(0.1f);
            QueueAnimationForProtagonist("Upward");
            QWait(0.3f);
            QueueDisplayStringWithNumber(3335);
            QWait(0.1f);
            QueueHalflongInteractAnimation();
            QueueDoSoundEffect("pills_use");
            QueueWait(0.9f);
            QueueAnimationForProtagonist("RightUpward");
            QWait(0.2f);
            QueueDisplayStringWithNumber(3336);
            QueueWait(0.9f);
            // The 2 s waits after Alt2, Idle and Interact keep Fou's animations apart from the
            // lines around them.
            QAnimForObjectName("Alt2", "Fou");
            QueueWait(2f);
            QueueDisplayStringWithNumber(3337);
            QAnimForObjectName("Idle", "Fou");
            QWait(2f);
            QAnimForObjectName("Interact", "Fou");
            QWait(2f);
            QueueDisplayStringWithNumber(3338);
            QWait(0.5f);
            QueueDisplayStringWithNumber(3339);
            QWait(0.5f);
            QueueDisplayStringWithNumber(3340);
            QWait(0.5f);
            QAnimForObjectName("Appear", "Fou");
            QWait(3f);
            QueueDisplayStringWithNumber(3341);
            QueueAnimationForProtagonist("Downward");
            QueueDisplayStringWithNumber(3342);
            // fouDoped is set, the Pills are removed and touch is unblocked together at the very
            // end of the scene.
            QueueSetFlag("fouDoped", true);
            ObjectInteractive.theCalls.QueueRemoveFromInventory("Pills");
            QueueUnblockTouchEvent();
        }
        else
        {
            QueueDisplayStringWithNumber(3343);
        }
    }
}
