/*
 * Moves Nelly along the hidden path. When ropeLadder is set, interaction walks her to (-2.99,
 * -5.54) and loads level 21. Otherwise it walks her to (5.46, -1.58), sets InTreehouse, moves the
 * camera up, shows both Exit Back objects and animates Sebastian. ShantyTownExitBackScript
 * reverses that view. Helper methods beam Nelly between the two points and toggle the Walkways and
 * HiddenPath walkway groups.
 */
using UnityEngine;
public class ShantyTownPathScript : ObjectInteractive
{
    public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
    {
        NellyLookingDirectionTowardsThisObject();
        QueueDisplayStringWithNumber(3659);
        QueueDisplayStringWithNumber(3660);
    }
    /// <summary>
    /// Beams Nelly, instead of walking her, to the same point the non-ladder branch of Interact
    /// uses, at scale 0.4. It disables the walkway groups by passing DeactivateNellyMover's name as
    /// a string, so renaming that method also means changing the string.
    /// </summary>
    void BeamNellyRight()
    {
        BeamNellyToPositionWithSize(new Vector3(5.46f, -1.58f, 21.99f), 0.4f);
        QueueMoveCamera(new Vector3(5.46f, 2.23f, 2f));
        QueueInvokeInThisObject("DeactivateNellyMover");
        QueueMakeVisibleByName("Exit Back");
        QueueMakeVisibleByName("Exit Back 2");
        MoveSebastianRight();
    }
    /// <summary>
    /// Turns off both walkway groups; ActivateNellyMover turns the same two groups back on.
    /// </summary>
    void DeactivateNellyMover()
    {
        DeactivateWalkwayGroup("Walkways");
        DeactivateWalkwayGroup("HiddenPath");
    }
    void MoveSebastianRight()
    {
        QueueAnimationWithNameForObjectName("LeftDownward", "Sebastian");
        QueueWait(0.5f);
        QueueAnimationWithNameForObjectName("SecondModifiedInteract", "Sebastian");
    }
    void MoveSebastianLeft()
    {
        BeamObjectToPositionWithSize("Sebastian", new Vector3(-9.68f, -8f, 21.99f), 1.5f);
    }
    void ActivateNellyMover()
    {
        ActivateWalkwayGroup("Walkways");
        ActivateWalkwayGroup("HiddenPath");
    }
    /// <summary>
    /// Reverses BeamNellyRight. The walkway groups are reactivated first, then Nelly is beamed to
    /// (-2.99, -5.54) at scale 0.45, the camera follows her, she walks down to a lower point, both
    /// exits are hidden, and Sebastian is beamed left at scale 1.5.
    /// </summary>
    void BeamNellyLeft()
    {
        ActivateNellyMover();
        BeamNellyToPositionWithSize(new Vector3(-2.99f, -5.54f, 21.99f), 0.45f);
        QueueMoveCameraToNelly(1.5f);
        MoveNellyToPosition(new Vector3(-4.931407f, -6.838889f, 21.99f));
        QueueMakeInvisibleByName("Exit Back");
        QueueMakeInvisibleByName("Exit Back 2");
        MoveSebastianLeft();
    }
    public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
    {
        // Once ropeLadder is set, the path leads straight to level 21 and the treehouse view is
        // skipped.
        if (GetFlag("ropeLadder"))
        {
            QueueBlockTouchEvent();
            MoveNellyToPosition(new Vector3(-2.99f, -5.54f, 21.99f), true);
            QueueLevelLoad(21);
        }
        else
        {
            QueueBlockTouchEvent();
            MoveNellyToPosition(new Vector3(5.46f, -1.58f, 21.99f), true);
            QueueBlockTouchEvent();
            // ShantyTownExitBackScript sets InTreehouse back to false when Nelly leaves this view.
            QueueSetFlag("InTreehouse", true);
            QueueMoveCamera(new Vector3(5.46f, 2.23f, 2f));
            QueueMakeVisibleByName("Exit Back");
            QueueMakeVisibleByName("Exit Back 2");
            MoveSebastianRight();
            QueueUnblockTouchEvent();
        }
    }
}
