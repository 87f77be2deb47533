/*
 * Workshop lever whose responses depend on "lookingForLever". While that flag is set, Interact
 * walks Nelly over, sets "collectedLever" and crouches to take the lever; otherwise it starts a
 * workshop dialogue.
 */
using UnityEngine;

public class WorkshopLeverScript : ObjectInteractive
{
    public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
    {
        NellyLookingDirectionTowardsThisObject();
        if (GetFlag("lookingForLever"))
        {
            QueueDisplayStringWithNumber(3411);
        }
        else
        {
            QueueDisplayStringWithNumber(3412);
        }
    }

    public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
    {
        if (GetFlag("lookingForLever"))
        {
            // Blocking is queued first so the whole pick-up plays without input, and the queued
            // unblock at the end releases it.
            QueueBlockTouchEvent();
            NellyLookingDirectionTowardsThisObject();
            QueueDisplayStringWithNumber(3413);
            MoveNellyToPosition(new Vector3(-5.3f, -5.09f, 21f));
            NellyLookingDirectionTowardsThisObject();
            QueueAnimationForProtagonist("LeftUpward");
            // Queued, so the flag is set in step with the pick-up; after that, WorkshopBG no
            // longer renames the lever.
            QueueSetFlag("collectedLever", true);
            CollectToInventoryCrouch();
            QueueUnblockTouchEvent();
        }
        else
        {
            NellyLookingDirectionTowardsThisObject();
            QueueWait(0.5f);
            QueueAnimationForProtagonist("Downward");
            QueueDoDialogue("8: Workshop", 3);
        }
    }
}
