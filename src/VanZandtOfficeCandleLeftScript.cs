/*
 * Left candle hotspot that answers only Examine, with the same line as the main candle.
 */
using UnityEngine;

public class VanZandtOfficeCandleLeftScript : ObjectInteractive
{
	public override void Examine (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(4809);
	}
}
