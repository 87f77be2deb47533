/*
 * Drives Cavendish with the cavendishHot, admiralWonRace and cheatingAtRace flags. Before he is
 * hot, interaction opens the dCavendish_root dialogue; after that, the text depends on
 * admiralWonRace. While cheatingAtRace is set and he is not yet hot, Scotch plays a scene that
 * consumes it. Hot Scotch removes each listed extra drink held, records how many there were, sets
 * cavendishHot and consumes itself. StallsBG reads cavendishHot and admiralWonRace to choose his
 * animation when the scene starts.
 */
using UnityEngine;
public class StallsCavendishScript : ObjectInteractive
{
    public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
    {
        NellyLookingDirection(new Vector3(-2.6f, -2.45f, 21.9f));
        // When cavendishHot is false, only this branch runs. When it is true, admiralWonRace takes
        // precedence, and the final else-if is reached only with cavendishHot already known to be
        // true.
        if (!GetFlag("cavendishHot"))
        {
            QueueDisplayStringWithNumber(2677);
            QueueDisplayStringWithNumber(2678);
            QueueDisplayStringWithNumber(2679);
            if (GetFlag("knowsCavendishSecret"))
            {
                QueueDisplayStringWithNumber(4916);
            }
        }
        else if (GetFlag("admiralWonRace"))
        {
            QueueDisplayStringWithNumber(2680);
        }
        else if (GetFlag("cavendishHot"))
        {
            QueueDisplayStringWithNumber(2681);
        }
    }
    public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
    {
        MoveNellyToPosition(new Vector3(-4.42f, -3.6f, 21.9f), true);
        QueueAnimationForProtagonist("RightUpward");
        if (!GetFlag("cavendishHot"))
        {
            // Interact uses the same flag order as Examine, but opens a dialogue in place of the
            // first texts.
            QueueDoDialogue("dCavendish_root");
        }
        else if (GetFlag("admiralWonRace"))
        {
            QueueDisplayStringWithNumber(2675);
        }
        else if (GetFlag("cavendishHot"))
        {
            QueueDisplayStringWithNumber(2676);
        }
    }
    public override void InteractInventory(RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory)
    {
        // The drink hand-overs need cheatingAtRace set and cavendishHot clear. Plank and Pills
        // give the same texts in both outer branches, so their result does not depend on these
        // flags.
        if ((GetFlag("cheatingAtRace")) && (!GetFlag("cavendishHot")))
        {
            if (activeInventory.Equals("Scotch"))
            {
                MoveNellyToPosition(new Vector3(-4.42f, -3.6f, 21.9f), true);
                QueueBlockTouchEvent();
                QueueAnimationForProtagonist("RightUpward");
                // Scotch removal is queued before the two lines, so the item goes even though
                // Cavendish does not become hot.
                ObjectInteractive.theCalls.QueueRemoveFromInventory("Scotch");
                QueueDisplayStringWithNumber(2682);
                QueueDisplayStringWithNumber(2683);
                MoveNellyToPosition(new Vector3(-3.85f, -3.49f, 21.9f));
                QueueAnimationForProtagonist("Upward");
                QAnimForObjectName("Interact", "Cavendish");
                QueueHalflongInteractAnimation();
                QueueWait(0.8f);
                QueueAnimationForProtagonist("RightUpward");
                QueueDoStepBackwardsToPositionWithSize(new Vector3(-4.42f, -3.6f, 21.9f), 0.741f, 0.5f);
                QueueAnimationForProtagonist("RightUpward");
                QWait(2.1f);
                QueueDisplayStringWithNumber(2684);
                QueueWait(0.5f);
                // GetFlag is read while the sequence is being built. On the first Scotch the flag
                // is false and is only queued to be set. On any later Scotch, the Downward turn
                // and text 4915 are added.
                if (GetFlag("usedWhiskeyBefore"))
                {
                    QueueAnimationForProtagonist("Downward");
                    QueueDisplayStringWithNumber(4915);
                }
                else
                {
                    QueueSetFlag("usedWhiskeyBefore", true);
                }
                QueueUnblockTouchEvent();
            }
            else if (activeInventory.Equals("Hot Scotch"))
            {
                MoveNellyToPosition(new Vector3(-4.42f, -3.6f, 21.9f), true);
                QueueBlockTouchEvent();
                // Each extra drink held (Huston, Tincture, Crab, Wheatgrass, Scotch) is removed
                // and counted in drinkCount.
                int drinkCount = 0;
                if (ObjectIsInInventory("Huston"))
                {
                    drinkCount++;
                    ObjectInteractive.theCalls.QueueRemoveFromInventory("Huston");
                }
                if (ObjectIsInInventory("Tincture"))
                {
                    drinkCount++;
                    ObjectInteractive.theCalls.QueueRemoveFromInventory("Tincture");
                }
                if (ObjectIsInInventory("Crab"))
                {
                    drinkCount++;
                    ObjectInteractive.theCalls.QueueRemoveFromInventory("Crab");
                }
                if (ObjectIsInInventory("Wheatgrass"))
                {
                    drinkCount++;
                    ObjectInteractive.theCalls.QueueRemoveFromInventory("Wheatgrass");
                }
                if (ObjectIsInInventory("Scotch"))
                {
                    drinkCount++;
                    ObjectInteractive.theCalls.QueueRemoveFromInventory("Scotch");
                }
                // Example: holding Huston and Crab gives drinkCount 2 and sets moreThanOneDrink.
                // Holding only Scotch gives 1 and sets onlyOneDrink. Holding none sets neither
                // flag.
                if (drinkCount == 1)
                {
                    QueueSetFlag("onlyOneDrink", true);
                }
                else if (drinkCount > 1)
                {
                    // Two or more extra drinks were removed.
                    QueueSetFlag("moreThanOneDrink", true);
                }
                QueueAnimationForProtagonist("RightUpward");
                QueueDisplayStringWithNumber(2685);
                QueueDisplayStringWithNumber(2686);
                MoveNellyToPosition(new Vector3(-3.85f, -3.49f, 21.9f));
                QueueAnimationForProtagonist("Upward");
                QAnimForObjectName("Appear", "Cavendish");
                QueueHalflongInteractAnimation();
                QueueWait(0.8f);
                QueueAnimationForProtagonist("RightUpward");
                QueueDoStepBackwardsToPositionWithSize(new Vector3(-4.42f, -3.6f, 21.9f), 0.741f, 0.5f);
                QueueAnimationForProtagonist("RightUpward");
                QWait(2f);
                QueueDisplayStringWithNumber(2687);
                QueueDisplayStringWithNumber(2688);
                QueueDisplayStringWithNumber(2689);
                QueueDisplayStringWithNumber(2690);
                QueueDisplayStringWithNumber(2691);
                QAnimForProtagonist("Downward");
                QueueDisplayStringWithNumber(2692);
                // Setting cavendishHot closes this whole branch, because every later hand-over
                // needs the flag to be clear.
                QueueSetFlag("cavendishHot", true);
                QueueAnimationWithNameForObjectName("Appear", "Cavendish");
                // Hot Scotch itself is removed last, after the flag and the Appear animation are
                // queued.
                ObjectInteractive.theCalls.QueueRemoveFromInventory("Hot Scotch");
                QueueUnblockTouchEvent();
            }
            else if (activeInventory.Equals("Huston") || activeInventory.Equals("Tincture") || activeInventory.Equals("Crab") || activeInventory.Equals("Wheatgrass"))
            {
                MoveNellyToPosition(new Vector3(-4.42f, -3.6f, 21.9f), true);
                QueueAnimationForProtagonist("RightUpward");
                QueueDisplayStringWithNumber(2695);
                QueueDisplayStringWithNumber(2696);
                QueueDisplayStringWithNumber(2697);
            }
            else if (activeInventory.Equals("Plank"))
            {
                QueueDisplayStringWithNumber(4958);
                QueueDisplayStringWithNumber(4959);
            }
            else if (activeInventory.Equals("Pills"))
            {
                QueueDisplayStringWithNumber(4997);
            }
            else
            {
                QueueDisplayStringWithNumber(2698);
            }
        }
        else if (activeInventory.Equals("Plank"))
        {
            QueueDisplayStringWithNumber(4958);
            QueueDisplayStringWithNumber(4959);
        }
        else if (activeInventory.Equals("Pills"))
        {
            QueueDisplayStringWithNumber(4997);
        }
        else
        {
            // Outside the cheating state, or once Cavendish is hot, every other item gets text
            // 2699. Inside the state, it gets text 2698.
            QueueDisplayStringWithNumber(2699);
        }
    }
}
