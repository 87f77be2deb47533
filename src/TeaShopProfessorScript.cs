/*
 * Scripts the tea-shop professor. Examining shows a line, talking opens dProfessor_root, and only
 * the Book is accepted as an item. The first hand-over, before bookWritten is set, plays an
 * exchange with a clock wipe and a book_write sound, then sets bookWritten. A later hand-over,
 * once groatDeeds and hasBook are both set, takes the Book from the inventory and reports
 * Borrower. Any other item, or the Book in any other state, gets a single line.
 */
using UnityEngine;
using System;
public class TeaShopProfessorScript : ObjectInteractive
{
	public override void Examine (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject ();
		QueueDisplayStringWithNumber (2768);
	}
	public override void Interact (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		// The combined flag is set before the walk and dialogue are queued, so it is already in
		// place when dProfessor_root starts.
		if (GetFlag ("ProfThreeDone") && GetFlag ("wantsInBook")) {
			SetFlag ("wantsInBookAndDoneThree");
		}
		MoveNellyToPosition (new Vector3 (-1.2f, -5.36f, 21.8f), true);
		QueueAnimationForProtagonist ("RightUpward");
		QueueAnimationWithNameForObjectName ("Appear", "Professor");
		QueueWait (0.5f);
		QueueDoDialogue ("dProfessor_root");
	}
	public override void InteractInventory (RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory)
	{
		if (activeInventory.Equals ("Book")) {
			// Touch stays blocked from here until QueueUnblockTouchEvent at the end of the scene.
			if (!GetFlag ("bookWritten")) {
				MoveNellyToPosition (new Vector3 (-1.2f, -5.36f, 21.8f), true);
				QueueBlockTouchEvent ();
				QueueAnimationForProtagonist ("RightUpward");
				QueueDisplayStringWithNumber (2769);
				QueueAnimationWithNameForObjectName ("Idle", "Professor");
				QueueWait (0.5f);
				QueueAnimationWithNameForObjectName ("Appear", "Professor");
				QueueWait (1);
				QueueGeneralGive ("Professor", "Nelly", "ModifiedInteract", "Interact", 0.05f, new Vector3 (-1.2f, -5.36f, 21.99f), new Vector3 (-1.2f, -5.36f, 21.99f), 0.968f, "RightUpward", "RightUpward");
				QueueAnimationWithNameForObjectName ("Idle", "Professor");
				QueueWait (0.1f);
				QueueDisplayStringWithNumber (2770);
				QueueDisplayStringWithNumber (2771);
				QueueDisplayStringWithNumber (2772);
				QueueDisplayStringWithNumber (2773);
				QueueDisplayStringWithNumber (2774);
				QueueClockWipeOut (0.5f);
				QueueDoSoundEffect ("book_write", "Professor");
				QueueWait (2);
				QueueClockWipeIn (0.5f);
				// Both gives use the same positions and facing; they differ in the professor's
				// animation and the fifth argument, 0.05 before and 0.8 here.
				QueueGeneralGive ("Professor", "Nelly", "Interact", "Interact", 0.8f, new Vector3 (-1.2f, -5.36f, 21.99f), new Vector3 (-1.2f, -5.36f, 21.99f), 0.968f, "RightUpward", "RightUpward");
				QueueAnimationWithNameForObjectName ("Idle", "Professor");
				QueueDisplayStringWithNumber (2775);
				QueueWait (0.1f);
				QueueAnimationWithNameForObjectName ("ModifiedAppear", "Professor");
				QueueWait (0.1f);
				QueueAnimationWithNameForObjectName ("Idle", "Professor");
				QueueSetFlag ("bookWritten");
				// bookWritten is queued with the scene, whereas ResetActiveItemInInventory runs
				// immediately rather than through the queue.
				ResetActiveItemInInventory ();
				QueueUnblockTouchEvent ();
			} else if (GetFlag ("groatDeeds") && GetFlag ("hasBook")) {
				MoveNellyToPosition (new Vector3 (-1.2f, -5.36f, 21.8f), true);
				QueueBlockTouchEvent ();
				QueueAnimationForProtagonist ("RightUpward");
				QueueAnimationWithNameForObjectName ("Idle", "Professor");
				QueueWait (0.5f);
				QueueAnimationWithNameForObjectName ("Appear", "Professor");
				QueueWait (1);
				QueueGeneralGive ("Professor", "Nelly", "ModifiedInteract", "Interact", 0.05f, new Vector3 (-1.2f, -5.36f, 21.99f), new Vector3 (-1.2f, -5.36f, 21.99f), 0.968f, "RightUpward", "RightUpward");
				QueueAnimationWithNameForObjectName ("Idle", "Professor");
				QueueDisplayStringWithNumber (3801);
				QueueDisplayStringWithNumber (3802);
				//set flag that tells us that nelly knows she's reached a dead end in the teashop
				QueueSetFlag ("nellyToldInteaShop");
				// The Book leaves the inventory through the queue, after the two spoken lines.
				ObjectInteractive.theCalls.QueueRemoveFromInventory ("Book");
				QueueWait (0.1f);
				QueueAnimationWithNameForObjectName ("ModifiedAppear", "Professor");
				QueueWait (0.1f);
				QueueAnimationWithNameForObjectName ("Idle", "Professor");
				//report achievement Borrower
				QueueReportAchievement ("Borrower");
				QueueUnblockTouchEvent ();
			} else {
				QueueDisplayStringWithNumber (2777);
			}
		} else {
			QueueDisplayStringWithNumber (2778);
		}
	}
	public override void InteractSebastian (RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory)
	{
		QueueDisplayStringWithNumber (4673);
		QueueDisplayStringWithNumber (4674);
		QueueDisplayStringWithNumber (4675);
		QueueDisplayStringWithNumber (4676);
	}
}
