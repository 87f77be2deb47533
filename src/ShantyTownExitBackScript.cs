/*
 * Takes Nelly out of the view that the path script opens. Interaction blocks touch, walks her to a
 * fixed point, hides both Exit Back objects, plays two Sebastian animations 0.1 s apart, clears
 * InTreehouse and unblocks touch.
 */
using UnityEngine;
public class ShantyTownExitBackScript : ObjectInteractive
{
    bool movingSebastianBack;
    public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
    {
        QueueDisplayStringWithNumber(3689);
    }
    public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
    {
        QueueBlockTouchEvent();
        MoveNellyToPosition(new Vector3(-4.931407f, -6.838889f, 21.5f));
        // MakeInvisible is called directly here, while the path script hides the same two objects
        // with QueueMakeInvisibleByName.
        MakeInvisible("Exit Back", true);
        MakeInvisible("Exit Back 2", true);
        QueueAnimationWithNameForObjectName("SecondModifiedAppear", "Sebastian");
        QueueWait(0.1f);
        QueueAnimationWithNameForObjectName("RightDownward", "Sebastian");
        QueueSetFlag("InTreehouse", false);
        QueueUnblockTouchEvent();
    }
}
