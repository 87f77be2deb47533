/*
 * Examining the fleece item queues a single numbered description string.
 */
using UnityEngine;

public class FilthyFleeceInventoryScript : GeneralInventoryScript
{
	public override void Examine ()
	{
		QueueDisplayStringWithNumber(2517);
	}
}
