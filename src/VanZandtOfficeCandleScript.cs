/*
 * Main candle hotspot. TurnOffCandle switches "Candle" to its Interact animation.
 */
using UnityEngine;

public class VanZandtOfficeCandleScript : ObjectInteractive
{
	public override void Examine (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(4809);
	}

    public void TurnOffCandle()
    {
        Animate("Candle", "Interact");
    }
}
