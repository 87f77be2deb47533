/*
 * Lights the melty candle at the burner. Using 'Candle Melty' while 'candleLit' is clear sets that
 * flag and replaces the item with 'Candle Lit'. Examining and plain interaction only show lines.
 */
using UnityEngine;

public class ClearingBurnerScript : ObjectInteractive
{
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(4298);
		QueueAnimationForProtagonist("Downward");
		QueueDisplayStringWithNumber(4299);
		QueueDisplayStringWithNumber(4300);
	}

	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		MoveNellyToPosition(new Vector3(-2.23f, -5.05f, 21.99f), true);
		QueueAnimationForProtagonist("LeftUpward");
		QueueDisplayStringWithNumber(4301);
	}

	public override void InteractInventory(RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory)
	{
		if (activeInventory.Equals("Candle Melty"))
		{
			// Once 'candleLit' is set, a melty candle gets the same refusal line as the lit one.
			if (!GetFlag("candleLit"))
			{
				MoveNellyToPosition(new Vector3(-3.25f, -4.86f, 21.99f));
				QueueBlockTouchEvent();
				QueueAnimationForProtagonist("LeftUpward");
				QueueDisplayStringWithNumber(4302);
				QueueHalflongInteractAnimation();
				QueueSetFlag("candleLit", true);
				theCalls.QueueRemoveFromInventory("Candle Melty");
				CollectToInventory("Candle Lit");
				QueueWait(0.5f);
				QueueUnblockTouchEvent();
			}
			else
			{
				QueueDisplayStringWithNumber(4303);
			}
		}
		else if (activeInventory.Equals("Candle Lit"))
		{
			QueueDisplayStringWithNumber(4303);
		}
		else
		{
			// Any other item gets one generic line.
			QueueDisplayStringWithNumber(4304);
		}
	}
}
