/*
 * Handles the placed candle object. Examining shows a text chosen by the 'currentCandle' setting.
 * Interacting shows a fixed line, plus a second one until 'gotGong' is set. Using an inventory
 * candle swaps it with the placed one by exchanging the 'currentCandle' and 'inventoryCandle'
 * settings. The 'currentCandleMelty' flag decides which candle item the player gets back and
 * whether 'Candle' or 'CandleDribbly' is shown. Every swap first needs 'fatsMoodDeterminedBefore'
 * to be set.
 */
using UnityEngine;

public class ChinaTownCandleScript : ObjectInteractive
{
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject();
		// Each known candle name maps to its own text number. Any other name matches no branch and
		// queues nothing, so a new candle name needs its own branch here.
		string settingsString = GetSettingsString("currentCandle");
		if (settingsString.Equals("Lotus Miasma Candle"))
		{
			QueueDisplayStringWithNumber(3874);
		}
		else if (settingsString.Equals("Startled Muskrat Candle"))
		{
			// Only this candle has two texts, picked by whether 'knowsCandleName' is set.
			if (!GetFlag("knowsCandleName"))
			{
				QueueDisplayStringWithNumber(3875);
			}
			else
			{
				QueueDisplayStringWithNumber(3876);
			}
		}
		else if (settingsString.Equals("Jasmine Mist Candle"))
		{
			QueueDisplayStringWithNumber(3877);
		}
		else if (settingsString.Equals("Welsh Nettle Candle"))
		{
			QueueDisplayStringWithNumber(3878);
		}
		else if (settingsString.Equals("Owl Essence Candle"))
		{
			QueueDisplayStringWithNumber(3879);
		}
		else if (settingsString.Equals("Saffron Vapour Candle"))
		{
			QueueDisplayStringWithNumber(3880);
		}
		else if (settingsString.Equals("Cinnamon Fog Candle"))
		{
			QueueDisplayStringWithNumber(3881);
		}
		else if (settingsString.Equals("Goat Aura Candle"))
		{
			QueueDisplayStringWithNumber(3882);
		}
		else if (settingsString.Equals("Summer Smog Candle"))
		{
			QueueDisplayStringWithNumber(3883);
		}
		else if (settingsString.Equals("Berry Drizzle Candle"))
		{
			QueueDisplayStringWithNumber(3884);
		}
		else if (settingsString.Equals("Camembert Funk Candle"))
		{
			QueueDisplayStringWithNumber(3885);
		}
		else if (settingsString.Equals("Dandylion Dew Candle"))
		{
			QueueDisplayStringWithNumber(3886);
		}
	}

	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		QueueDisplayStringWithNumber(3887);
		if (!GetFlag("gotGong"))
		{
			QueueDisplayStringWithNumber(3888);
		}
	}

	public override void InteractInventory(RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory)
	{
		if (activeInventory.Equals("Candle"))
		{
			// Until this flag is set, the return leaves both candle settings untouched.
			if (!GetFlag("fatsMoodDeterminedBefore"))
			{
				QueueDisplayStringWithNumber(3368);
				return;
			}
			// Both names are read before either is written, so the two SetSettingsString calls
			// exchange them. Writing first would copy one name over both.
			string settingsString = GetSettingsString("inventoryCandle");
			string settingsString2 = GetSettingsString("currentCandle");
			// The placed candle is melty, so the player hands over 'Candle' and gets 'Candle
			// Melty' back. The flag is cleared and the scene swaps 'CandleDribbly' for 'Candle'.
			if (GetFlag("currentCandleMelty"))
			{
				QueueBlockTouchEvent();
				SetSettingsString("currentCandle", settingsString);
				SetSettingsString("inventoryCandle", settingsString2);
				MoveNellyToPosition(new Vector3(7.954185f, -4.162305f, 21.9f));
				QueueAnimationForProtagonist("Downward");
				QueueDisplayStringWithNumber(3889);
				QueueWait(0.1f);
				QueueHalflongInteractAnimation();
				theCalls.QueueRemoveFromInventory("Candle");
				CollectToInventory("Candle Melty");
				ResetActiveItemInInventory();
				QueueSetFlag("currentCandleMelty", false);
				QueueMakeVisibleByName("Candle");
				QueueMakeInvisibleByName("CandleDribbly");
				QueueWait(0.5f);
				QueueUnblockTouchEvent();
			}
			else
			{
				// Both candles are plain, so only the names trade places and the player keeps a
				// 'Candle' item.
				QueueBlockTouchEvent();
				SetSettingsString("currentCandle", settingsString);
				SetSettingsString("inventoryCandle", settingsString2);
				MoveNellyToPosition(new Vector3(7.954185f, -4.162305f, 21.9f));
				QueueAnimationForProtagonist("Downward");
				QueueInteractAnimation();
				QueueDisplayStringWithNumber(3889);
				ResetActiveItemInInventory();
				QueueUnblockTouchEvent();
			}
		}
		else if (activeInventory.Equals("Candle Melty"))
		{
			if (!GetFlag("fatsMoodDeterminedBefore"))
			{
				QueueDisplayStringWithNumber(3368);
			}
			else if (!GetFlag("gotGong"))
			{
				// This mirrors the melty swap above: the player receives a plain 'Candle', the
				// melty flag is set and 'CandleDribbly' becomes visible.
				QueueBlockTouchEvent();
				string settingsString3 = GetSettingsString("inventoryCandle");
				string settingsString4 = GetSettingsString("currentCandle");
				SetSettingsString("currentCandle", settingsString3);
				SetSettingsString("inventoryCandle", settingsString4);
				MoveNellyToPosition(new Vector3(7.954185f, -4.162305f, 21.9f));
				QueueAnimationForProtagonist("Downward");
				QueueDisplayStringWithNumber(3889);
				QueueWait(0.1f);
				QueueHalflongInteractAnimation();
				theCalls.QueueRemoveFromInventory("Candle Melty");
				CollectToInventory("Candle");
				ResetActiveItemInInventory();
				QueueSetFlag("currentCandleMelty", true);
				QueueMakeVisibleByName("CandleDribbly");
				QueueMakeInvisibleByName("Candle");
				QueueWait(0.5f);
				QueueUnblockTouchEvent();
			}
			else
			{
				// Once 'gotGong' is set, a melty candle is no longer taken.
				QueueDisplayStringWithNumber(3890);
			}
		}
		else
		{
			QueueDisplayStringWithNumber(3891);
		}
	}
}
