/*
 * Queues a shared line, then two extra lines in levels 30–34 inclusive, or one other line
 * elsewhere.
 */
using UnityEngine;

public class CandleMeltyInventoryScript : GeneralInventoryScript
{
	public override void Examine ()
	{
		QueueDisplayStringWithNumber (4736);
		if (PersistentScript.GetLoadedLevel () >= 30 && PersistentScript.GetLoadedLevel () <= 34) {
			QueueDisplayStringWithNumber (4879);
			QueueDisplayStringWithNumber (4880);
		} else {
			QueueDisplayStringWithNumber (5002);
		}
	}
}
