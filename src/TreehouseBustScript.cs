/*
 * Examining the bust shows one line, records TreehouseExaminedBust and runs
 * CheckAllTreehouseGoods.
 */
using UnityEngine;
public class TreehouseBustScript : ObjectInteractive
{
	public override void Examine (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject ();
		QueueDisplayStringWithNumber (3832);
		SetFlag ("TreehouseExaminedBust");
		CheckAllTreehouseGoods ();
	}
}
