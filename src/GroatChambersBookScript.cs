/*
 * Interact walks the protagonist to the book and plays one of two queued scenes: while
 * enidDistracted is false Enid reacts and enidTalkedAboutBook is set, otherwise the lines are read
 * and knowAppointment is set.
 */
using UnityEngine;

public class GroatChambersBookScript : ObjectInteractive {	
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName) {
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(4499);
	}

	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName) {
		MoveNellyToPosition(new Vector3(-9.048512f, -4.665537f, 21.9f), true);
		// Touch is blocked after the walk is queued, and each branch ends by unblocking it.
		QueueBlockTouchEvent();
		QueueAnimationForProtagonist("Upward");
		if (!GetFlag("enidDistracted")) {
			// Enid plays Alt3, string 3640 is shown, she returns to MAlt1 and the protagonist
			// turns Downward before 3641 and 4975.
			QueueAnimationWithNameForObjectName("Alt3", "Enid");
			QueueWait(0.2f);
            QueueDisplayStringWithNumber(3640);
			QueueWait(0.1f);
			QueueAnimationWithNameForObjectName("MAlt1", "Enid");
			QueueAnimationForProtagonist("Downward");
            QueueWait(0.5f);
			QueueDisplayStringWithNumber(3641);
			QueueDisplayStringWithNumber(4975);
			QueueSetFlag("enidTalkedAboutBook", true);
			QueueUnblockTouchEvent();
        }
        else {
			QueueWait(0.1f);
			QueueDisplayStringWithNumber(3641);
			QueueDisplayStringWithNumber(3642);
			QueueSetFlag("knowAppointment", true);
			QueueUnblockTouchEvent();
        }
    }

    /// <summary>
    /// Forwards to GroatChambersEnidScript.SetTimer on the object named Enid; if either is missing
    /// it does nothing.
    /// </summary>
    void SetTimer()
    {
        GameObject enidGameObject = theCalls.GameObjectFind("Enid");
        if (enidGameObject)
        {
            GroatChambersEnidScript script = enidGameObject.GetComponent<GroatChambersEnidScript>();
            if (script)
            {
                script.SetTimer();
            }
        }
    }
}
