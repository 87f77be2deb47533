/*
 * Queues the book's description plus a follow-up chosen by bookWritten and groatDeeds, then sets
 * TreehouseExaminedBook immediately.
 */
using UnityEngine;

public class BookInventoryScript : GeneralInventoryScript
{
	public override void Examine ()
	{
		QueueDisplayStringWithNumber (2572);
		if (!GetFlag ("bookWritten")) {
			QueueDisplayStringWithNumber (2573);
		} else if (!GetFlag ("groatDeeds")) {
			QueueDisplayStringWithNumber (2574);
		}
		SetFlag ("TreehouseExaminedBook", true);
	}
}
