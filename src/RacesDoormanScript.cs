/*
 * The doorman's responses depend on beenToStalls. Before that flag is set, examining adds a second
 * line, and interacting walks to the curtain spot and opens the same dCurtain_root dialogue the
 * curtain uses. After it is set, interacting only shows one line.
 */
using UnityEngine;

public class RacesDoormanScript : ObjectInteractive 
{
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
        NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(5041);
		if (!GetFlag("beenToStalls"))
		{
			QueueDisplayStringWithNumber(5042);
		}
	}
	
	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		if (!GetFlag("beenToStalls"))
		{
			MoveNellyToPosition(new Vector3(5.5f, -3.1945f, 21.8f), true);
			QueueAnimationForProtagonist("RightUpward");
			QueueDoDialogue("dCurtain_root");
		}
		else
		{
			QueueDisplayStringWithNumber(5043);
		}
	}
	
	public override void InteractInventory(RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory)
	{
		// The six listed items, matched by exact name, all get the same two-line reply; any other
		// item goes to the base class handling.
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
