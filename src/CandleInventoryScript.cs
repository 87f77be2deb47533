/*
 * Examining the candle reads the inventoryCandle setting and queues the description string
 * matching that candle name.
 */
using UnityEngine;

public class CandleInventoryScript : GeneralInventoryScript
{
	public override void Examine ()
	{
		string theCandle = GetSettingsString ("inventoryCandle");
		// Matching is exact and case-sensitive; a name not in this list, including any spelling
		// change in the setting, queues nothing. Each of the twelve names maps to its own string,
		// 2596 through 2607 in order.
		if (theCandle.Equals ("Lotus Miasma Candle"))
			QueueDisplayStringWithNumber (2596);
		else if (theCandle.Equals ("Startled Muskrat Candle"))
			QueueDisplayStringWithNumber (2597);
		else if (theCandle.Equals ("Jasmine Mist Candle"))
			QueueDisplayStringWithNumber (2598);
		else if (theCandle.Equals ("Welsh Nettle Candle"))
			QueueDisplayStringWithNumber (2599);
		else if (theCandle.Equals ("Owl Essence Candle"))
			QueueDisplayStringWithNumber (2600);
		else if (theCandle.Equals ("Saffron Vapour Candle"))
			QueueDisplayStringWithNumber (2601);
		else if (theCandle.Equals ("Cinnamon Fog Candle"))
			QueueDisplayStringWithNumber (2602);
		else if (theCandle.Equals ("Goat Aura Candle"))
			QueueDisplayStringWithNumber (2603);
		else if (theCandle.Equals ("Summer Smog Candle"))
			QueueDisplayStringWithNumber (2604);
		else if (theCandle.Equals ("Berry Drizzle Candle"))
			QueueDisplayStringWithNumber (2605);
		else if (theCandle.Equals ("Camembert Funk Candle"))
			QueueDisplayStringWithNumber (2606);
		else if (theCandle.Equals ("Dandylion Dew Candle"))
			QueueDisplayStringWithNumber (2607);
	}
}
