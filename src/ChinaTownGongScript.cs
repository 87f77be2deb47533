/*
 * Examining sets 'seenGong' before showing two lines, and interacting shows a single fixed line.
 */
using UnityEngine;

public class ChinaTownGongScript : ObjectInteractive
{
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		SetFlag("seenGong", true);
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(3892);
		QueueDisplayStringWithNumber(3893);
	}

	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		QueueDisplayStringWithNumber(3894);
	}
}
