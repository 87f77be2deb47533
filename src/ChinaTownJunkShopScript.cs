/*
 * Examining the junk shop shows two lines. It plays the shared pun sequence only when
 * 'restaurantJunkPun' is already set and 'chingiJunkPun' is not, the reverse test of the
 * restaurant sign.
 */
using UnityEngine;

public class ChinaTownJunkShopScript : ObjectInteractive
{
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(3862);
		QueueDisplayStringWithNumber(3863);
		if (!GetFlag("chingiJunkPun") && GetFlag("restaurantJunkPun"))
		{
			QueueBlockTouchEvent();
			QueueAnimationForProtagonist("Downward");
			QueueDisplayStringWithNumber(3855);
			QueueDisplayStringWithNumber(3856);
			QueueDisplayStringWithNumber(3857);
			QueueDisplayStringWithNumber(3858);
			QueueDisplayStringWithNumber(3859);
			QueueDisplayStringWithNumber(3860);
			QueueDisplayStringWithNumber(3861);
			QueueReportAchievement("Junk Junkie");
			QueueUnblockTouchEvent();
		}
		// This flag is set after the check, so looking here first arms the sequence for the
		// restaurant side instead.
		QueueSetFlag("chingiJunkPun", true);
	}

	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		QueueDisplayStringWithNumber(3864);
	}
}
