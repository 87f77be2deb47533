/*
 * Takes the player out of the junk restaurant. Interact walks to the doorway and queues
 * LayerJunkForward. It then clears 'nellyInsideJunkRestaurant', shows 'RestaurantOverlay' and
 * walks the player outside. The layering methods look up 'WB3' and cache its ObjectInteractive in
 * wboi. They put that object in front of or behind the player and show or hide the front door
 * sprite.
 */
using UnityEngine;

public class ChinaTownOutsideScript : ObjectInteractive
{
	private const string doi = "Door Open InFront";

	private ObjectInteractive wboi;

	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(3868);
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
		QueueWait(0.1f);
		MoveNellyToPosition(new Vector3(9.24f, -2.25f, 21.9f));
		QueueAnimationForProtagonist("Upward");
		QueueInvokeInThisObject("LayerJunkForward");
		QueueSetFlag("nellyInsideJunkRestaurant", false);
		QueueMakeVisibleByName("RestaurantOverlay");
		QueueWait(0.02f);
		// The second walk starts from the same doorway point as the first walk's goal, so the
		// player leaves from where they stopped.
		MoveNellyToPositionFromStart(new Vector3(-1.955f, -4.03f, 21.9f), new Vector3(9.24f, -2.25f, 21.9f));
		QueueUnblockTouchEvent();
	}

	public void LayerJunkBack()
	{
		// The lookup repeats on each call until 'WB3' is found. While it is missing, only the door
		// sprite changes.
		if (wboi == null)
		{
			GameObject gameObject = theCalls.GameObjectFind("WB3");
			if (gameObject != null)
			{
				wboi = gameObject.GetComponent<ObjectInteractive>();
			}
		}
		if (wboi != null)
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
		if (wboi != null)
		{
			wboi.SetSortingLayerName("InFrontOfNelly");
		}
		MakeVisible("Door Open InFront");
	}
}
