/*
 * Examining the bridge gives a line about it, plus a hint when some vents are filled; touching it
 * is passed to the background as a background touch.
 */
using UnityEngine;

public class VCBridgeScript : ObjectInteractive 
{
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(4375);

		// Only vents 0, 2 and 3 are counted, so the hint shows when exactly two of those three are
		// filled, not one or all three.
		int numVents = 0;
		
		if(GetFlag("vent0filled"))
			numVents++;
		if(GetFlag("vent2filled"))
			numVents++;
		if(GetFlag("vent3filled"))
			numVents++;

		if(numVents == 2)
			QueueDisplayStringWithNumber(5072);
	}

	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		BackgroundClassInteractive backgroundObject = theCalls.FindBackgroundClassInteractive();

		if(backgroundObject)
		{
			// Renaming the event makes the background handle the tap as if the background itself
			// was touched.
			posAName.Name = "Background";
			backgroundObject.Touched(hit, posAName);
		}
	}
}
