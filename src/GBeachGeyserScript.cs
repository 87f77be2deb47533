/*
 * Drives the geyser. Examining it adds extra lines once knowsProphecy is set. Interacting either
 * lists which of the flags gotHelm, gotSpirit and gotWill are still missing or, with all three
 * set, plays an exit cutscene that ends by clearing the inventory and loading level 33.
 */
using UnityEngine;

public class GBeachGeyserScript : ObjectInteractive
{
    public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
    {
        NellyLookingDirectionTowardsThisObject();
        QueueDisplayStringWithNumber(4171);
        if (GetFlag("knowsProphecy"))
        {
            QueueDisplayStringWithNumber(4172);
            QueueDisplayStringWithNumber(4173);
            QueueDisplayStringWithNumber(4174);
            QueueDisplayStringWithNumber(4175);
		}
    }

	public override void Interact (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		bool gotHelm = GetFlag ("gotHelm");
		bool gotSpirit = GetFlag ("gotSpirit");
		bool gotWill = GetFlag ("gotWill");
		// Example: with helm and will missing this gives 4176, 4177 and 4180; with only will
		// missing it gives 4176 and 4179.
		if (!gotHelm || !gotSpirit || !gotWill) {				//not got all three
			QueueDisplayStringWithNumber (4176);
			if (!gotHelm) {				//not got helmet
				QueueDisplayStringWithNumber (4177);
			}
			if (!gotSpirit) {
				QueueDisplayStringWithNumber (4178);
			}
			if (!gotWill && gotSpirit && gotHelm) {  //got others but not will
				QueueDisplayStringWithNumber (4179);
			} else if (!gotWill) {					//aren't missing any others, so isn't final
				QueueDisplayStringWithNumber (4180);
			}
		} else {										//have all

			// Touches are blocked for the whole cutscene, which ends in the level load rather than
			// an unblock.
			QueueBlockTouchEvent ();
			QueueDisplayStringWithNumber (4181);
			MoveNellyToExactPositionAndSize (new Vector3 (3.6f, -3.74f, 21.8f), 0.8f);
			QueueInvokeInFunctionCalls ("FadeOutNellysShadow");
			QueueAnimationForProtagonist ("LeftUpward");
			QueueWait (0.1f);
			QueueAnimationWithNameForObjectName ("Interact", "nelly_enter_geyser");
			QueueWait (0.01f);
			QueueMakeInvisibleByName ("Nelly");
			QueueWait (0.1f);
			// Runs InvokeBeamAndStuff by name, after Nelly is hidden, to reset her to the
			// in-geyser position and size.
			QueueInvokeInThisObject ("InvokeBeamAndStuff");
			QueueAnimationForProtagonist ("LeftUpward");
			QueueWait (1.7f);
			QueueAnimationForProtagonist ("Downward");
			QueueWait (0.1f);
			QueueDisplayStringWithNumber (4182);
			QueueDisplayStringWithNumber (4183);
			QueueWait (1f);
			QueueAnimationForProtagonist ("SecondModifiedIdle");
			QueueWait (1f);
			QueueAnimationForProtagonist ("ModifiedInteract");
			QueueWait (3f);
			QueueDisplayStringWithNumber (4184);
			QueueWait (1f);
			QueueAnimationWithNameForObjectName ("ModifiedInteract", "gesyer_fore_nelly");
			QueueAnimationWithNameForObjectName ("ModifiedInteract", "gesyer_behind_nelly");
			QueueWait (0.3f);
			QueueAnimationForProtagonist ("Alt1");
			QueueWait (2f);
			QueueAnimationWithNameForObjectName ("SMAlt1", "Rodstaff");
			QueueWait (1.3f);
			ClearInventory ();
			QueueLevelLoad (33);
		}
	}

	/// <summary>
	/// Reached only through the string passed to QueueInvokeInThisObject, so renaming it breaks
	/// that call.
	/// </summary>
	private void InvokeBeamAndStuff ()
	{
		BeamAndResetNellyToPositionWithSize (new Vector3(3.09f, -3.54f, 21.8f), 0.75f);
	}

}
