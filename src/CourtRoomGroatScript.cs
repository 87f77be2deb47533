/*
 * Groat's Interact restarts the same courtroom dialogue loop that RoomLoad opens, and
 * InteractSebastian shows two strings.
 */
using UnityEngine;

	public class CourtRoomGroatScript : ObjectInteractive
	{
		
		public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName) {
		QueueDoDialogue("dCourtroom_loop");
		}

    public override void InteractSebastian(RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory)
    {
        QueueDisplayStringWithNumber(4652);
        QueueDisplayStringWithNumber(4653);
    }
		
		}
