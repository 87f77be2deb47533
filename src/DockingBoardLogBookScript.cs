/*
 * Opens the "CloseUp Log Book" overlay on touch. The first time, while knowsBaronDest is false, it
 * queues text 4595 with touch input blocked and opens the overlay through a queued DisplayIt call,
 * so the overlay comes after the text.
 */
using UnityEngine;

public class DockingBoardLogBookScript : ObjectInteractive 
{
	bool blocked = false;

	public override void Touched(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		if(!GetFlag("knowsBaronDest"))
		{
			QueueBlockTouchEvent();
			QueueDisplayStringWithNumber(4595);
			QueueUnblockTouchEvent();
			QueueInvokeInThisObject("DisplayIt");
		}
		else
		{
			NCGUI.LoadAndShowOverlayFromResources("CloseUp Log Book", null);
		}
		// The flag is set after the check, so only the first touch takes the queued path, and
		// later touches open the overlay at once.
		SetFlag("knowsBaronDest",true);


	}
	void DisplayIt()
	{
		NCGUI.LoadAndShowOverlayFromResources("CloseUp Log Book", null);
	}
	
	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName){

	}
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName){

	}
}
