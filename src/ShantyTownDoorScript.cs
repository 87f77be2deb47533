/*
 * Handles the door. Examining turns Nelly toward it and shows text 3654. Interacting walks her to
 * a fixed point, blocks touch, hides the object named Door, plays the door sound and loads level
 * 20 after a 0.5 s wait.
 */
using UnityEngine;
public class ShantyTownDoorScript : ObjectInteractive
{
    public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
    {
        NellyLookingDirectionTowardsThisObject();
        QueueDisplayStringWithNumber(3654);
    }
    public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
    {
        MoveNellyToPosition(new Vector3(-6.71f, -6.99f, 21.9f), true);
        QueueBlockTouchEvent();
        QueueAnimationForProtagonist("Upward");
        QueueMakeInvisibleByName("Door");
        QueueDoDoorSound();
        QueueWait(0.5f);
        QueueLevelLoad(20);
    }
}
