/*
 * Examining the crab item queues two numbered description strings in order.
 */
using UnityEngine;

public class CrabInventoryScript : GeneralInventoryScript
{
	public override void Examine ()
	{
		QueueDisplayStringWithNumber(2511);
		QueueDisplayStringWithNumber(2512);
	}
}
