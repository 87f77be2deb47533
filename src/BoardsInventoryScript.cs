/*
 * Examining the boards item queues one numbered display string.
 */
using UnityEngine;

public class BoardsInventoryScript : GeneralInventoryScript
{
	public override void Examine ()
	{
		QueueDisplayStringWithNumber (2508);
	}
}
