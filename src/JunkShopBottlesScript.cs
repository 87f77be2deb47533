/*
 * The bottles branch on "changSleeping" first. Once it is false, examining adds an extra line
 * until "gotWhisky" is set. Interacting hands over the whisky only when "wantWhisky" is set and
 * "gotWhisky" is not; any other case queues a fallback line.
 */
using UnityEngine;

public class JunkShopBottlesScript : ObjectInteractive {

	public override void Examine (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		if (GetFlag("changSleeping")) QueueDisplayStringWithNumber(3897);
		else {
			NellyLookingDirectionTowardsThisObject();
			QueueDisplayStringWithNumber(3898);
			if (!GetFlag("gotWhisky")) {
				QueueDisplayStringWithNumber(3899);
			}
		}
	}
	
	public override void Interact (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		if (GetFlag("changSleeping")) QueueDisplayStringWithNumber(3900);
		else if (GetFlag("wantWhisky") && !GetFlag("gotWhisky")) {
			MoveNellyToPosition(new Vector3(-2.650321f, -4.308849f, 21.5f), true);
			QueueBlockTouchEvent();
			QueueAnimationForProtagonist("Upward");
			QueueDisplayStringWithNumber(3901);
			QueueHalflongInteractAnimation();
			// CollectToInventory carries no Queue prefix, unlike the flag and hide steps around
			// it; the gotWhisky flag set here also keeps Bottle hidden in JunkShopBG.Start on
			// later visits.
			CollectToInventory("Whisky");
			QueueSetFlag("gotWhisky", true);
			QueueMakeInvisibleByName("Bottle");
			QueueWait(0.5f);
			QueueAnimationForProtagonist("Downward");
			QueueDisplayStringWithNumber(3902);
			QueueDisplayStringWithNumber(3903);
			QueueDoSoundEffect("cash_register");
			QueueUnblockTouchEvent();
		} else {
			QueueDisplayStringWithNumber(3904);
		}
	}
}
