using UnityEngine;

/// <summary>
/// Cabinet prop. Using it walks the protagonist to the cabinet first.
/// </summary>
public class HeartlessCabinetScript : ObjectInteractive
{

    public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
    {
        NellyLookingDirectionTowardsThisObject();
        QueueDisplayStringWithNumber(4138); 
        QueueDisplayStringWithNumber(4139); 
    }


    public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
    {
        // The position is fixed to stand in front of the cabinet, and the following animations
        // play after she arrives.
        MoveNellyToPosition(new Vector3(-4.388666f, -3.638766f, 21.99f));
        QueueAnimationForProtagonist("RightUpward");
        QueueInteractAnimation();
        QueueAnimationForProtagonist("Downward");
        QueueDisplayStringWithNumber(4140); 
    }
}
