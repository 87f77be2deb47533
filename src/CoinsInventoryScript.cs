/*
 * Examining the coins item queues a single numbered description string.
 */
using UnityEngine;

public class CoinsInventoryScript : GeneralInventoryScript
{
	public override void Examine ()
	{
		QueueDisplayStringWithNumber (2592);
	}
}
