/*
 * Dirt covering the noticeboard. Examine and Interact show plain text. Using the Cloth, either
 * directly or replayed by NoticeboardBG, runs a blocked cleaning scene that fades the dirt out,
 * reveals Notice and Endorsement, removes the cloth, shows both notices' text and sets their
 * flags. FadeOutDirt and TurnOffDirt are invoked by name from that queue.
 */
using UnityEngine;

public class NoticeboardDirtScript : ObjectInteractive 
{
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		QueueDisplayStringWithNumber(4488);
	}

	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		QueueDisplayStringWithNumber(4489);
	}

	public void FadeOutDirt()
	{
		theCalls.FadeOutObject("Dirt");
		theCalls.DisableCollider("Dirt");
	}
	
	public void InteractInventoryNow(string activeInventory)
	{
		// Any item other than the Cloth only gets a refusal line.
		if(activeInventory.Equals("Cloth"))
		{
			QueueBlockTouchEvent();
			QueueWait (1.0f);
			QueueDisplayStringWithNumber(4490);
			QueueDoSoundEffect("board_clean");
			QueueInvokeInThisObject ("FadeOutDirt");
			QueueMakeVisibleByName("Endorsement");
			QueueMakeVisibleByName("Notice");
			QueueWait (0.8f);
			QueueDisplayStringWithNumber(4491);
			QueueWait (0.5f);
			RemoveFromInventory("Cloth");
			QueueDisplayStringWithNumber(4495);
			QueueDisplayStringWithNumber(4496);
			QueueWait (0.5f);
			QueueDisplayStringWithNumber(4493);
			QueueDisplayStringWithNumber(4494);
			// After the fade, this deactivates the Dirt object outright.
			QueueInvokeInThisObject ("TurnOffDirt");
			QueueUnblockTouchEvent();
			// The flags are set by direct calls, not queued ones. DirtIsInvisible makes
			// NoticeboardBG hide the dirt on later loads, and the other flags match those set by
			// the two notice scripts.
			SetFlag("DirtIsInvisible", true);
			SetFlag("learInvestigateGroat", true);
			SetFlag("readNoticeboard1", true);
			SetFlag("learKnowsDest", true);
			SetFlag("learKnowsDest", true);
			SetFlag("readNoticeboard2", true);
		}
		else
		{
			QueueDisplayStringWithNumber(4492);
		}
	}

	public void TurnOffDirt()
	{
		GameObject dirt = theCalls.GameObjectFind("Dirt");
		if(dirt)
		{
			dirt.SetActive(false);
		}
	}

	public override void InteractInventory(RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory)
	{
		InteractInventoryNow(activeInventory);
	}


}
