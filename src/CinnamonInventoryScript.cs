/*
 * Examining the cinnamon item queues a single numbered description string.
 */
using UnityEngine;

public class CinnamonInventoryScript : GeneralInventoryScript {
	public override void Examine() {
		QueueDisplayStringWithNumber (2559);
	}
}
