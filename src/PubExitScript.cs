/*
 * Exit door. Examining shows string 3720. Interacting walks Nelly to the doorway and queues level
 * 17, the previous room that PubBG treats as the door entrance.
 */
using UnityEngine;

public class PubExitScript : ObjectInteractive {

    public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName) {
        QueueDisplayStringWithNumber(3720);
    }

    public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName) {
        MoveNellyToPosition(new Vector3(-8.055162f, -0.740113f, 21.50f), true);
        QueueLevelLoad(17);
    }
}
