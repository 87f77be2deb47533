/*
 * Examining this item queues a single numbered text string.
 */
using UnityEngine; //Unity
using System; //C#

public class TwistedLetterOpenerInventoryScript : GeneralInventoryScript {
	public override void Examine() {
		QueueDisplayStringWithNumber(2500);
	}
}
