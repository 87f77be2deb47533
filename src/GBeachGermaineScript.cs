/*
 * Handles a beach character whose interaction plays a scripted talk scene, with separate queued
 * lines for examining it and for using Sebastian on it.
 */
using UnityEngine;

public class GBeachGermaineScript : ObjectInteractive
{
	public override void Examine (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject ();
		QueueDisplayStringWithNumber (4527);
	}

	public override void Interact (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		// Nelly walks to the same spot the Ptarmigan script uses, and touches are then blocked so
		// the queued scene runs uninterrupted until the final unblock.
		MoveNellyToPosition (new Vector3 (-7.17f, -4.28f, 21.5f), true);
		QueueBlockTouchEvent ();
		QueueAnimationForProtagonist ("RightUpward");
		// During the talk the Ptarmigan object is hidden and Germain(backer) is shown in its
		// place; the two are swapped back before the achievement is reported.
		QueueMakeVisibleByName ("Germain(backer)");
		QueueMakeInvisibleByName ("Ptarmigan");
		QueueAnimationWithNameForObjectName ("ModifiedTalk", "Germain(backer)");
		QueueDisplayStringWithNumber (4521);
		QueueDisplayStringWithNumber (4522);
		QueueDisplayStringWithNumber (4523);
		QueueDisplayStringWithNumber (4524);
		QueueDisplayStringWithNumber (4525);
		QueueDisplayStringWithNumber (4526);
		QueueWait (0.1f);
		QueueAnimationWithNameForObjectName ("SecondModifiedTalk", "Germain(backer)");
		QueueWait (0.02f);
		QueueMakeOnlyInvisibleByName ("Germain(backer)");
		QueueMakeVisibleByName ("Ptarmigan");
		QueueReportAchievement ("Man Perch");
		QueueUnblockTouchEvent ();
	}

	public override void InteractSebastian (RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory)
	{
		QueueDisplayStringWithNumber (4721);
		QueueDisplayStringWithNumber (4722);
		QueueDisplayStringWithNumber (4723);
	}
}
