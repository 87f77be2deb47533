/*
 * Handles the washing butt. Examine and Interact turn Nelly toward a fixed point and show one
 * line. Using Filthy Fleece or Shirt walks her to the butt and plays a wash animation and sound.
 * The item is then renamed in inventory through ChangeNameToGolden or ChangeNameToSmall, invoked
 * by name. The shirt wash also clears hasLargeShirt and sets hasCorrectShirt.
 */
using UnityEngine;
public class StallsButtScript : ObjectInteractive
{
    public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
    {
        NellyLookingDirection(new Vector3(-5f, -6.65f, 21.9f));
        QueueDisplayStringWithNumber(3329);
    }
    public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
    {
        NellyLookingDirection(new Vector3(-5f, -6.65f, 21.9f));
        QueueDisplayStringWithNumber(3330);
    }
    public override void InteractInventory(RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory)
    {
        // Only these two spellings match; for example, FILTHY FLEECE falls through to text 3355.
        if (activeInventory.Equals("Filthy Fleece") || activeInventory.Equals("filthy fleece"))
        {
            // Touch is blocked directly before the walk and again through QueueBlockTouchEvent
            // after it.
            ObjectInteractive.theCalls.BlockTouchEvents();
            MoveNellyToExactPositionAndSize(new Vector3(-5f, -5.79f, 21.5f), 1f);
            QueueBlockTouchEvent();
            QueueAnimationForProtagonist("Downward");
            QueueWait(0.1f);
            QueueDisplayStringWithNumber(3347);
            QueueWait(0.5f);
            QueueAnimationWithNameForObjectName("Interact", "FleeceWash");
            QueueAnimationForProtagonist("Alt1");
            QueueDoSoundEffect("clothes_wash", "Washing Butt");
            QueueWait(2.3f);
            QueueDisplayStringWithNumber(3348);
            QueueDisplayStringWithNumber(3349);
            QueueDisplayStringWithNumber(3350);
            // The rename is invoked by name after the wash lines, while ResetActiveItemInInventory
            // is called directly.
            QueueInvokeInThisObject("ChangeNameToGolden");
            ResetActiveItemInInventory();
            QueueUnblockTouchEvent();
        }
        else if (activeInventory.Equals("Shirt") || activeInventory.Equals("shirt"))
        {
            ObjectInteractive.theCalls.BlockTouchEvents();
            MoveNellyToExactPositionAndSize(new Vector3(-5f, -5.79f, 21.5f), 1f);
            QueueBlockTouchEvent();
            QueueAnimationForProtagonist("Downward");
            QueueWait(0.1f);
            QueueDisplayStringWithNumber(3351);
            QueueAnimationWithNameForObjectName("Interact", "ShirtWash");
            QueueAnimationForProtagonist("Alt1");
            QueueDoSoundEffect("clothes_wash", "Washing Butt");
            QueueWait(2.3f);
            QueueDisplayStringWithNumber(3352);
            QueueDisplayStringWithNumber(3353);
            QueueInvokeInThisObject("ChangeNameToSmall");
            QueueSetFlag("hasLargeShirt", false);
            QueueSetFlag("hasCorrectShirt", true);
            ResetActiveItemInInventory();
            QueueUnblockTouchEvent();
        }
        else if (activeInventory.Equals("Small Shirt"))
        {
            QueueDisplayStringWithNumber(3354);
        }
        else
        {
            QueueDisplayStringWithNumber(3355);
        }
    }
    /// <summary>
    /// Both renames need the inventory names to match exactly. They are reached only through the
    /// strings passed to QueueInvokeInThisObject.
    /// </summary>
    void ChangeNameToGolden()
    {
        ChangeNameOfObjectInInventory("Filthy Fleece", "Golden Fleece");
    }
    void ChangeNameToSmall()
    {
        ChangeNameOfObjectInInventory("Shirt", "Small Shirt");
    }
}
