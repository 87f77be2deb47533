/*
 * Runs Shaw's coin exchange, using the "coinsFloor" and "coinsHas" settings as a stage counter.
 * With both at zero, the first exchange sets the floor count to 3 and clears the collected flags.
 * With 3 in exactly one of them, the second sets the floor count to 6 and clears coinsBCollected.
 * Any other state only shows one line. Touch stays blocked for the whole sequence.
 */
using UnityEngine;

public class VanZandtOfficeShawScript : ObjectInteractive 
{
	public override void Examine (RaycastHit hit, PositionAndNameEventArgs posAName) 
	{
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(2934);
	}
	
	public override void Interact (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		MoveNellyToPosition(new Vector3( -3.64f, -3.82f, 21.0f), true);
		
		QueueBlockTouchEvent();
		QueueAnimationForProtagonist("LeftUpward");
	
		// Only the pairs (0,0), (0,3) and (3,0) advance the exchange. A pair such as (3,3) or
		// (6,0) falls to the last branch.
		int i = GetValueForSetting("coinsFloor");
		int j = GetValueForSetting("coinsHas");

		if ((i == 0) && (j == 0))
		{
			QueueDisplayStringWithNumber(2935);
			QueueDisplayStringWithNumber(2936);
			QueueDisplayStringWithNumber(2937);
			// Set at once, not queued, so the new floor count holds even while the queued lines
			// are still playing.
			SetValueForSetting("coinsFloor", 3);
			QueueAnimationWithNameForObjectName("ModifiedInteract", "Shaw");
			QueueWait(1.0F);
			QueueDisplayStringWithNumber(2938);
			QueueSetFlag("coinsACollected", false);
			QueueSetFlag("coinsCollected", false);
			QueueDisplayStringWithNumber(2939);
			QueueWait(0.2F);
			QueueAnimationForProtagonist("Right");
			QueueWait(0.5F);
			QueueDisplayStringWithNumber(2940);
		}
		else if ((i == 0 && j == 3) || (i == 3 && j == 0))
		{
			QueueDisplayStringWithNumber(2941);
			QueueDisplayStringWithNumber(2942);
			QueueDisplayStringWithNumber(2943);
			SetValueForSetting("coinsFloor", 6);
			QueueAnimationWithNameForObjectName("ModifiedInteract", "Shaw");
			QueueWait(1.0F);
			QueueDisplayStringWithNumber(2944);
			QueueDisplayStringWithNumber(2945);
			QueueSetFlag("coinsBCollected", false);
			QueueSetFlag("coinsCollected", false);
		}
		else
		{
			QueueDisplayStringWithNumber(2946);
		}
		
		QueueUnblockTouchEvent();
	}
	
	/// <summary>
	/// Sebastian gets the same three strings whatever item is active.
	/// </summary>
	public override void InteractSebastian (RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory)
	{
		QueueDisplayStringWithNumber(4718);
		QueueDisplayStringWithNumber(4719);
		QueueDisplayStringWithNumber(4720);
	}
}
