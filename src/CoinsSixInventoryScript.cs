/*
 * Examining this coins item queues a single numbered description string.
 */
using UnityEngine;

public class CoinsSixInventoryScript : GeneralInventoryScript
{
	public override void Examine ()
	{
		QueueDisplayStringWithNumber (2593);
	}
}
