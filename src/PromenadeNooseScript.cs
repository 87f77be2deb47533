/*
 * Noose. Examining turns Nelly toward it and shows one line, and interacting shows another;
 * neither touches flags or the inventory.
 */
using UnityEngine;

public class PromenadeNooseScript : ObjectInteractive
{

	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(3516); //Let dreams follow when you wake
	}

	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		QueueDisplayStringWithNumber(3517);
	}

}
