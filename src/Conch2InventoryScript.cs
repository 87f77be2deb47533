/*
 * Examining queues a line chosen by gotShellPhones, then extra lines when spryShell and, within
 * it, sprySingingFolk are set.
 */
using UnityEngine;

public class Conch2InventoryScript : GeneralInventoryScript
{
	public override void Examine ()
	{
		if (!GetFlag ("gotShellPhones")) {
			QueueDisplayStringWithNumber (2575);
		} else {
			QueueDisplayStringWithNumber (2576);
		}

		if (GetFlag ("spryShell")) {
			QueueDisplayStringWithNumber (2577);
			if (GetFlag ("sprySingingFolk")) {
				QueueDisplayStringWithNumber (2578);
			}
		}
	}

	public override void InteractInventory (string activeInventory)
	{
		// Any item whose name contains conch or shell, in any case, plays the feedback sound and
		// reports Feedback Loop; other items go to the base handler.
		if (activeInventory.IndexOf ("conch", System.StringComparison.OrdinalIgnoreCase) >= 0 || activeInventory.IndexOf ("shell", System.StringComparison.OrdinalIgnoreCase) >= 0) {
			QueueDoSoundEffect ("Feedback_sound");
			QueueReportAchievement ("Feedback Loop");
		} else {
			base.InteractInventory (activeInventory);
		}
	}
}
