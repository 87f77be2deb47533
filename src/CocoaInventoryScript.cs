/*
 * Examining the cocoa item queues a single numbered description string.
 */
using UnityEngine;

public class CocoaInventoryScript : GeneralInventoryScript {
	public override void Examine() {
		QueueDisplayStringWithNumber (2560);
	}
}
