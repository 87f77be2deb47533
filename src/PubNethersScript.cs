/*
 * Nethers's hotspot. Interacting walks Nelly to a fixed spot, records in NellyHasWrongCandle
 * whether Candle Melty is held, and opens dNethers_pub_root. Shirt, Hat and Ribbon share one
 * reply. Package is handed over with a give animation and leads to dCandles. Candle also leads to
 * dCandles. Candle Melty has its own reply, and anything else gets string 2670.
 */
using UnityEngine;
using System;

public class PubNethersScript : ObjectInteractive {

    public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName) {
        NellyLookingDirectionTowardsThisObject();
        QueueDisplayStringWithNumber(2661);
    }

    public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName) {
        if(GetFlag("beenPub") == true) {
            MoveNellyToPosition(new Vector3(-5.554548f, -3.532072f, 21.50f), true);
        } else {
            MoveNellyToPosition(new Vector3(-5.554548f, -3.532072f, 21.50f), true);
        }
        // Rewritten on every interaction, so it reflects the inventory at this click, before the
        // dialogue starts.
        if(ObjectIsInInventory("Candle Melty")==true){
            SetFlag("NellyHasWrongCandle",true);
        } else{
            SetFlag("NellyHasWrongCandle",false);
        }
        QueueAnimationForProtagonist("LeftDownward");
        QueueDisplayStringWithNumber(2662);
        QueueDoDialogue("dNethers_pub_root", 1);
    }

    public override void InteractInventory(RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory) {

        if(activeInventory.Equals("Shirt") || activeInventory.Equals("Hat") || activeInventory.Equals("Ribbon")) {
            QueueDisplayStringWithNumber(2663);
        } else if(activeInventory.Equals("Package")) {
            MoveNellyToPosition(new Vector3(-5.554548f, -3.532072f, 21.50f), true);
            QueueBlockTouchEvent();
            QueueAnimationForProtagonist("LeftDownward");
            // The active item is reset at click time, ahead of the queued hand-over.
            ResetActiveItemInInventory();

            QueueDisplayStringWithNumber(2664);
            QueueGeneralGive("Nethers", "Nelly", "Interact", "Interact",  0.25f, new Vector3(-5.554548f, -3.532072f, 21.99f), new Vector3(-5.554548f, -3.532072f, 21.99f), 0.75f, "LeftDownward", "LeftDownward");
            QueueWait(0.2f);
            QueueDisplayStringWithNumber(2665);
            QueueDisplayStringWithNumber(2666);
            QueueDisplayStringWithNumber(2667);
            // Touch is released before dCandles is queued, so the dialogue can take input.
            QueueUnblockTouchEvent();
            QueueDoDialogue("dCandles");
        } else if(activeInventory.Equals("Candle Melty")) {
            QueueDisplayStringWithNumber(4737);
            QueueAnimationForProtagonist("Downward");
            QueueWait(0.2f);
            QueueDisplayStringWithNumber(5097);
        } else if(activeInventory.Equals("Candle")) {
            MoveNellyToPosition(new Vector3(-5.554548f, -3.532072f, 21.50f), true);
            QueueBlockTouchEvent();
            QueueAnimationForProtagonist("LeftDownward");
            QueueDisplayStringWithNumber(2668);
            QueueDisplayStringWithNumber(2669);
            ResetActiveItemInInventory();
            QueueUnblockTouchEvent();
            QueueDoDialogue("dCandles");
        } else {
            QueueDisplayStringWithNumber(2670);
        }
    }

    /// <summary>
    /// Sebastian gets the same two strings whatever the state.
    /// </summary>
    public override void InteractSebastian(RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory) {
        QueueDisplayStringWithNumber(4645);
        QueueDisplayStringWithNumber(4646);
    }
}
