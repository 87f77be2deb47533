/*
 * Examining the grail shows one line, records TreehouseExaminedGrail and runs
 * CheckAllTreehouseGoods.
 */
using UnityEngine;
public class TreehouseGrailScript : ObjectInteractive
{
	public override void Examine (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject ();
		QueueDisplayStringWithNumber (3831);
		SetFlag ("TreehouseExaminedGrail");
		CheckAllTreehouseGoods ();
	}
}
