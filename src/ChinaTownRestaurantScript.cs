/*
 * Serves both the restaurant front and the inside overlay, and takes the player in. Examine
 * branches on whether the object's name contains 'verlay'. Interact opens the door on the first
 * entry and hides 'RestaurantOverlay'. The first time, it also plays a greeting with the 'Fat'
 * object. It then queues LayerJunkBack, sets 'nellyInsideJunkRestaurant' and walks the player
 * inside. ChinaTownOutsideScript reverses these steps.
 */
using UnityEngine;

public class ChinaTownRestaurantScript : ObjectInteractive
{
	private const string doi = "Door Open InFront";

	private ObjectInteractive wboi;

	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		// A name such as 'RestaurantOverlay' runs the same pun check as the junk food sign, so the
		// sequence can also play from inside. Any other name gets one fixed line.
		if (base.gameObject.name.Contains("verlay"))
		{
			QueueAnimationForProtagonist("DownwardRight");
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
			QueueSetFlag("restaurantJunkPun", true);
		}
		else
		{
			QueueDisplayStringWithNumber(3865);
		}
	}

	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		Interact();
	}

	public void Interact()
	{
		theCalls.BlockTouchEvents();
		theCalls.ClearPathAndAnimations();
		QueueBlockTouchEvent();
		MoveNellyToPosition(new Vector3(9.24f, -2.25f, 21.9f));
		QueueAnimationForProtagonist("Downward");
		// Swaps the closed door for both open door sprites and plays the door sound, only on the
		// first entry.
		if (!GetFlag("enteredRestaurantFirstTime"))
		{
			QueueMakeInvisibleByName("Door");
			QueueMakeVisibleByName("Door Open");
			QueueMakeVisibleByName("Door Open InFront");
			QueueDoDoorSound();
			QueueSetFlag("enteredRestaurantFirstTime", true);
		}
		MakeInvisible("RestaurantOverlay", true);
		// The greeting plays once, because 'notFirstTimeRest' is set right after it is queued.
		if (!GetFlag("notFirstTimeRest"))
		{
			QueueAnimationWithNameForObjectName("Alt1", "Fat");
			QueueWait(0.1f);
			QueueDisplayStringWithNumber(3866);
			QueueWait(1f);
			QueueDisplayStringWithNumber(3867);
			SetFlag("notFirstTimeRest", true);
		}
		QueueInvokeInThisObject("LayerJunkBack");
		QueueSetFlag("nellyInsideJunkRestaurant", true);
		QueueWait(0.02f);
		MoveNellyToPositionFromStart(new Vector3(8.57f, -2.55f, 21.9f), new Vector3(9.24f, -2.25f, 21.9f));
		QueueUnblockTouchEvent();
	}

	public void LayerJunkBack()
	{
		if (wboi == null)
		{
			GameObject gameObject = theCalls.GameObjectFind("WB3");
			if (gameObject != null)
			{
				wboi = gameObject.GetComponent<ObjectInteractive>();
			}
		}
		// The bool cast uses Unity's object test, so a destroyed component counts as missing as
		// well as null.
		if ((bool)wboi)
		{
			wboi.SetSortingLayerName("BehindNelly");
		}
		MakeInvisible("Door Open InFront", true);
	}

	public void LayerJunkForward()
	{
		if (wboi == null)
		{
			GameObject gameObject = theCalls.GameObjectFind("WB3");
			if (gameObject != null)
			{
				wboi = gameObject.GetComponent<ObjectInteractive>();
			}
		}
		if ((bool)wboi)
		{
			wboi.SetSortingLayerName("InFrontOfNelly");
		}
		MakeVisible("Door Open InFront");
	}
}
