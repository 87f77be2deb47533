/*
 * Lucas's hotspot. The first interaction shows four strings. Every later one shows two strings and
 * then queues MoveLucasOut, which sets lucasInvisible and plays his run animation and sound. PubBG
 * hides him on later loads because of that flag.
 */
using UnityEngine;

public class PubLucasScript : ObjectInteractive {

    public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName) {
        NellyLookingDirectionTowardsThisObject();
        QueueDisplayStringWithNumber(4512);
    }

    public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName) {
        MoveNellyToPosition(new Vector3(-6.263292f, -3.362907f, 21.50f), true);
        QueueAnimationForProtagonist("RightUpward");
        if(GetFlag("clickedOnLucasBefore")==false) {
            QueueDisplayStringWithNumber(4506);
            QueueDisplayStringWithNumber(4507);
            QueueDisplayStringWithNumber(4508);
            QueueWait(-0.5f);
            QueueDisplayStringWithNumber(4509);
            // Set at click time rather than queued, so the next click takes the else branch even
            // if these strings are still showing.
            SetFlag("clickedOnLucasBefore", true);
        } else {
            QueueDisplayStringWithNumber(4510);
            QueueWait(-0.5f);
            QueueDisplayStringWithNumber(4511);
            QueueInvokeInThisObject("MoveLucasOut");
        }
    }

    public void MoveLucasOut() {
        theCalls.SetFlag("lucasInvisible", true);
        theCalls.ChangeAnimationOfObject("Interact", "Lucas(backer)", false);
        theCalls.DoSound("lucas_run_stereo", "Lucas(backer)");
    }
}
