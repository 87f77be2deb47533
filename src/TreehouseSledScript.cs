/*
 * Examining the sled shows one line, records TreehouseExaminedSled and runs
 * CheckAllTreehouseGoods; interacting shows two lines and sets nothing.
 */
using UnityEngine;
public class TreehouseSledScript : ObjectInteractive
{
	public override void Examine (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject ();
		QueueDisplayStringWithNumber (3824);
		SetFlag ("TreehouseExaminedSled");
		CheckAllTreehouseGoods ();
	}
	public override void Interact (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		QueueDisplayStringWithNumber (3825);
		QueueDisplayStringWithNumber (3826);
	}
}
