/*
 * Runs the Snowbird healing in the clearing through three flags set in order. 'seenNeedle' comes
 * from the first interaction, 'snowbirdSoothed' from using a candle after 'candleLit' is set, and
 * 'snowbirdHealed' from interacting once soothed. ClearingBG.Start reads the attacked and healed
 * flags to place or hide the Snowbird and its click catchers on later loads.
 */
using UnityEngine;

public class ClearingPenguinScript : ObjectInteractive
{
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(3042);
	}

	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		QueueAnimationForProtagonist("RightDownward");
		// The first interaction plays the discovery scene and queues 'seenNeedle', so later calls
		// go on to the next checks.
		if (!GetFlag("seenNeedle"))
		{
			QueueBlockTouchEvent();
			QueueDisplayStringWithNumber(3043);
			QueueAnimationWithNameForObjectName("ModifiedInteract", "Snowbird");
			QueueWait(0.1f);
			QueueDisplayStringWithNumber(3044);
			QueueWait(0.2f);
			QueueAnimationWithNameForObjectName("Idle", "Snowbird");
			QueueWait(1.5f);
			QueueSetFlag("seenNeedle", true);
			QueueDisplayStringWithNumber(3045);
			QueueDisplayStringWithNumber(3046);
			QueueDisplayStringWithNumber(3047);
			QueueDisplayStringWithNumber(3048);
			QueueDisplayStringWithNumber(3049);
			MoveNellyToPosition(new Vector3(3.45f, -4.72f, 21.99f));
			QueueWait(0.05f);
			QueueHalflongCrouchAnimation();
			QueueDisplayStringWithNumber(3050);
			QueueWait(0.05f);
			QueueDoStepBackwardsToPositionWithSize(new Vector3(1.86f, -4.96f, 21.99f), 0.71f, 0.5f);
			QueueWait(0.8f);
			QueueDisplayStringWithNumber(3051);
			QueueUnblockTouchEvent();
		}
		else if (!GetFlag("snowbirdSoothed"))
		{
			QueueDisplayStringWithNumber(3052);
		}
		else
		{
			QueueBlockTouchEvent();
			QueueDisplayStringWithNumber(3053);
			MoveNellyToPosition(new Vector3(3.45f, -4.72f, 21.99f));
			QueueAnimationForProtagonist("RightDownward");
			QueueWait(0.1f);
			QueueAnimationWithNameForObjectName("Interact", "Snowbird");
			QueueHalflongCrouchAnimation();
			QueueAnimationWithNameForObjectName("ModifiedInteract", "Snowbird");
			QueueWait(1f);
			QueueDoStepBackwardsToPositionWithSize(new Vector3(1.86f, -4.96f, 21.99f), 0.71f, 0.5f);
			QueueWait(1f);
			QueueDisplayStringWithNumber(3054);
			QueueWait(1f);
			QueueDisplayStringWithNumber(3055);
			QueueWait(0.2f);
			QueueDisplayStringWithNumber(3056);
			QueueDisplayStringWithNumber(3057);
			QueueAnimationForProtagonist("Downward");
			QueueDisplayStringWithNumber(3058);
			QueueSetFlag("snowbirdHealed", true);
			GameObject gameObject = theCalls.GameObjectFind("Snowbird");
			// If the Snowbird object is missing, its walk-off and hiding are skipped, but the
			// click catchers are still hidden.
			if ((bool)gameObject)
			{
				MoveNPCFromPositionToGoal(new Vector3(12f, -4.98f, 21.99f), gameObject, 1f);
				QueueMakeInvisibleByName("Snowbird");
			}
			QueueMakeInvisibleByName("Clickcatchers");
			QueueUnblockTouchEvent();
		}
	}

	public override void InteractInventory(RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory)
	{
		// Both candle items reach this branch, and flags decide the outcome. Before 'seenNeedle'
		// one line is shown, and before 'candleLit' another. After that the soothing scene plays
		// once, then a fixed line.
		if (activeInventory.Equals("Candle Melty") || activeInventory.Equals("Candle Lit"))
		{
			if (GetFlag("seenNeedle"))
			{
				if (!GetFlag("candleLit"))
				{
					QueueDisplayStringWithNumber(3059);
				}
				else if (!GetFlag("snowbirdSoothed"))
				{
					// The soothing scene queues 'snowbirdSoothed', which opens the healing branch
					// of Interact.
					QueueBlockTouchEvent();
					QueueAnimationForProtagonist("Downward");
					QueueDisplayStringWithNumber(4939);
					QueueDisplayStringWithNumber(4940);
					QueueDisplayStringWithNumber(4941);
					MoveNellyToPosition(new Vector3(1.86f, -4.96f, 21.99f));
					QueueAnimationForProtagonist("RightDownward");
					QueueDisplayStringWithNumber(3060);
					QueueDisplayStringWithNumber(3061);
					QueueAnimationForProtagonist("LongInteract");
					QueueAnimationWithNameForObjectName("SecondModifiedInteract", "Snowbird");
					QueueWait(1.2f);
					QueueAnimationForProtagonist("LongInteractEnd");
					QueueWait(1f);
					QueueDisplayStringWithNumber(3062);
					QueueDisplayStringWithNumber(3063);
					QueueSetFlag("snowbirdSoothed", true);
					// The candle actually held is removed here, whichever state it is in.
					theCalls.QueueRemoveFromInventory(activeInventory);
					ResetActiveItemInInventory();
					QueueUnblockTouchEvent();
				}
				else
				{
					QueueDisplayStringWithNumber(4218);
				}
			}
			else
			{
				QueueDisplayStringWithNumber(3067);
			}
		}
		else if (activeInventory.Equals("Sandwich"))
		{
			// The sandwich only triggers lines and is not removed from the inventory.
			MoveNellyToPosition(new Vector3(0.86f, -4.96f, 21.99f), true);
			QueueAnimationForProtagonist("RightDownward");
			QueueDisplayStringWithNumber(4858);
			QueueDisplayStringWithNumber(4859);
			QueueDisplayStringWithNumber(4860);
		}
		else
		{
			QueueDisplayStringWithNumber(3065);
		}
	}

	public override void InteractSebastian(RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory)
	{
		// Each call flips 'sensibleAdviceOnPenguin' and shows the other set of lines, so
		// Sebastian's advice alternates between the longer and shorter set.
		if (!GetFlag("sensibleAdviceOnPenguin"))
		{
			SetFlag("sensibleAdviceOnPenguin", true);
			QueueDisplayStringWithNumber(4786);
			QueueDisplayStringWithNumber(4787);
			QueueDisplayStringWithNumber(4788);
			QueueDisplayStringWithNumber(4789);
			QueueAnimationForProtagonist("Downward");
			QueueDisplayStringWithNumber(4790);
		}
		else
		{
			SetFlag("sensibleAdviceOnPenguin", false);
			QueueDisplayStringWithNumber(4716);
			QueueDisplayStringWithNumber(4717);
		}
	}
}
