/*
 * Hotspot for the amputation game in the office, driven by flags. Examine picks its text from
 * "gameZandtWon", "gameWinnable" and "lightingCandle". Interact walks in front of the game and
 * then does one of three things: loads level 38 with "AmpPlayer" set to "VanZandt", plays a
 * refusal, or collects the "Amputation" item once Zandt's game is won. VanZandtOfficeBG.Start
 * reads the flags set here when the room loads again.
 */
using UnityEngine;

public class VanZandtOfficeAmputationScript : ObjectInteractive
{
	public override void Examine (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject();
		if (!GetFlag("gameZandtWon"))
		{
			QueueDisplayStringWithNumber(3598);
			if (!GetFlag("gameWinnable") && ! GetFlag("lightingCandle"))
				QueueDisplayStringWithNumber(4981);	
		}
		else
		{
			QueueDisplayStringWithNumber(3599);
			QueueDisplayStringWithNumber(3600);
		}
	}
	
	public override void Interact (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		Vector3 destination = new Vector3(0.1f, -5.18f, 21.0f);
		// Uses the background's inFrontOfAmp position when a background object is found; otherwise
		// it keeps the fixed fallback.
		VanZandtOfficeBG vzBG = (VanZandtOfficeBG) theCalls.FindBackgroundClassInteractive();
		if (vzBG)
			destination = vzBG.inFrontOfAmp;
		MoveNellyToPosition(destination, true);

		if (!GetFlag("gameZandtWon"))
		{
			if (GetFlag("gameWinnable"))
			{
				// VanZandtOfficeBG.Start reads "examiningAndWinning" on return and places the
				// protagonist in front of the game rather than in front of Zandt.
				SetFlag("vanZandtDistracted",false);
				SetFlag("examiningAndWinning",true);
				QueueBlockTouchEvent();
				QueueAnimationForProtagonist("RightUpward");
				QueueWait(0.2f);
				QueueDisplayStringWithNumber(3601);
				QueueWait(0.2f);
				SetSettingsString("AmpPlayer", "VanZandt");
				QueueLevelLoad(38);
			}
			else
			{
				SetFlag("examiningAmputation",true);
				// With "lightingCandle" set, the game loads straight away with
				// "vanZandtDistracted" true. Without it, the protagonist only reaches over and two
				// lines play.
				if (GetFlag("lightingCandle"))
				{
					SetFlag("vanZandtDistracted",true);
					SetSettingsString("AmpPlayer", "VanZandt");
					QueueLevelLoad(38);
				}
				else
				{
					QueueBlockTouchEvent();
					SetFlag("vanZandtDistracted",false);
					QueueAnimationForProtagonist("RightUpward");
					QueueWait(0.3f);
					QueueHalflongInteractAnimation();
					QueueDisplayStringWithNumber(4819);
					QueueAnimationForProtagonist("Downward");
					QueueWait(0.3f);
					QueueDisplayStringWithNumber(4821);
					QueueUnblockTouchEvent();
				}
			}
		}
		else
		{
			QueueBlockTouchEvent();
			QueueAnimationForProtagonist("Downward");
			QueueWait(0.1f);
			QueueDisplayStringWithNumber(3608);
			QueueAnimationForProtagonist("RightUpward");
			QueueWait(0.3f);
			QueueHalflongInteractAnimation();
			QueuePlop();
			// The collected flag is queued, so it is set together with hiding the smashed model
			// and picking up the item. VanZandtOfficeBG.Start then shows neither model.
			QueueSetFlag("CollectedVZAmputation",true);
			QueueMakeInvisibleByName("AmputationSmashed");
			CollectToInventory("Amputation");
			QueueUnblockTouchEvent();
		}
	}
}
