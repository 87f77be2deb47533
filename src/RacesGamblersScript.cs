/*
 * Examining and interacting each first clear the character's current path and animations, then
 * turn the character toward the gamblers and queue one line.
 */
using UnityEngine;

public class RacesGamblersScript : ObjectInteractive 
{
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
        theCalls.ClearPathAndAnimations();
        NellyLookingDirectionTowardsThisObject();
        QueueDisplayStringWithNumber(3311);
	}
	
	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
        theCalls.ClearPathAndAnimations();
        NellyLookingDirectionTowardsThisObject();
        QueueDisplayStringWithNumber(3312);
	}

	public override void InteractInventory(RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory)
	{
		// Items are matched by exact, case-sensitive name, and these six share one two-line reply,
		// the same one the doorman gives; every other item goes to the base handler.
		if (activeInventory.Equals("Crab") || activeInventory.Equals("Houston") || activeInventory.Equals("Tincture") ||
			activeInventory.Equals("Wheatgrass") || activeInventory.Equals("Scotch") || activeInventory.Equals("Hot Scotch"))
		{
			QueueDisplayStringWithNumber(4972);
			QueueDisplayStringWithNumber(4973);
		} 
		else 
		{
			base.InteractInventory(hit, posAName, activeInventory);
		}
	}
}
