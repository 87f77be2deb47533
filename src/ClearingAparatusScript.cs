/*
 * Examining faces the player toward the object and shows one line, and interacting shows another
 * fixed line.
 */
using UnityEngine;

public class ClearingAparatusScript : ObjectInteractive
{
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(4296);
	}

	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		QueueDisplayStringWithNumber(4297);
	}
}
