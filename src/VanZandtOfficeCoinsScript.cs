/*
 * Coin pile hotspot. Interact queues a remark when no "Coins" item is held and then queues
 * Collect. Collect reads "coinsFloor" and "coinsHas", marks which piles are taken, merges them
 * with any coins already held, and queues the pickup that yields a "Coins" or "Coins Six" item.
 * VanZandtOfficeBG also calls SetSortingLayerName on these piles.
 */
using UnityEngine;

public class VanZandtOfficeCoinsScript : ObjectInteractive
{
	public override void Examine (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(3596);
	}


	private void Collect()
	{
		int coinsFloor = GetValueForSetting("coinsFloor");
		int coinsHas = GetValueForSetting("coinsHas");


		// With six coins on the floor and three held, the old Coins item is removed and the total
		// becomes 6. With none held, it also becomes 6. Both piles are flagged either way.
		if (coinsFloor == 6)
		{
			if (coinsHas == 3)
			{
				RemoveFromInventory("Coins");
			}
			SetValueForSetting("coinsHas",6);
			coinsHas = 6;
			SetFlag("coinsACollected",true);
			SetFlag("coinsBCollected",true);
			GameObject a = theCalls.GameObjectFind("CoinsA");
			if (a)
			{
				VanZandtOfficeCoinsScript c = a.GetComponent<VanZandtOfficeCoinsScript>();
				if (c)
				{
					c.SetSortingLayerName("NellyLayer");
				}
			}
			GameObject b = theCalls.GameObjectFind("CoinsB");
			if (b)
			{
				VanZandtOfficeCoinsScript c = b.GetComponent<VanZandtOfficeCoinsScript>();
				if (c)
				{
					c.SetSortingLayerName("NellyLayer");
				}
			}
		}
		else if (coinsFloor == 3)
		{
			if (coinsHas == 3)
			{
				SetFlag("coinsBCollected",true);
				RemoveFromInventory("Coins");
				SetValueForSetting("coinsHas",6);
				coinsHas = 6;
			}
			else
			{
				SetFlag("coinsACollected",true);
				SetValueForSetting("coinsHas",3);
				coinsHas = 3;
			}
			SetSortingLayerName("NellyLayer");
		}
		
		// The floor count is zeroed before the queued pickup. The item is chosen from coinsHas: 3
		// gives "Coins", any other value gives "Coins Six". If coinsFloor is neither 3 nor 6,
		// coinsHas stays as read.
		SetValueForSetting("coinsFloor",0);
		MoveNellyToExactPosition(new Vector3(-4.68f, -3.084268f, 21.9f));
		QueueAnimationForProtagonist("LeftUpward");
		QueueHalflongCrouchAnimation();
		QueuePlop();
		if (coinsHas == 3)
		{
			CollectToInventory("Coins");
		}
		else
		{
			CollectToInventory("Coins Six");
		}
		QueueMakeInvisibleByName("CoinsA");
		QueueMakeInvisibleByName("CoinsB");
		QueueSetFlag("coinsCollected",true);
		QueueIdleAnimation();
		// Releases the touch block that Interact queued.
		QueueUnblockTouchEvent();
	}

	public override void Interact (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		QueueBlockTouchEvent();
		if (!ObjectIsInInventory("Coins"))
		{
			QueueAnimationForProtagonist("Downward"); 
			QueueDisplayStringWithNumber(3597);
			QueueWait(0.5f);
		}
		QueueInvokeInThisObject("Collect");
	}

}
