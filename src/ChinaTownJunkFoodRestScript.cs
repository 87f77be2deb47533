/*
 * Examining shows two lines, then plays a shared pun sequence with the 'Junk Junkie' achievement.
 * The sequence only plays when the junk shop has already set 'chingiJunkPun' and
 * 'restaurantJunkPun' is still clear.
 */
using UnityEngine;

public class ChinaTownJunkFoodRestScript : ObjectInteractive
{
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		QueueAnimationForProtagonist("UpwardRight");
		QueueDisplayStringWithNumber(3869);
		QueueDisplayStringWithNumber(3870);
		if (GetFlag("chingiJunkPun") && !GetFlag("restaurantJunkPun"))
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
		// This flag is set after the check. So the sequence plays from whichever of the two places
		// is examined second, and only once.
		QueueSetFlag("restaurantJunkPun", true);
	}

	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		QueueDisplayStringWithNumber(3871);
	}
}
