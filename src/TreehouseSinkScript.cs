/*
 * Examining the sink shows one line, records TreehouseExaminedSink and runs
 * CheckAllTreehouseGoods.
 */
using UnityEngine;
public class TreehouseSinkScript : ObjectInteractive
{
	public override void Examine (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject ();
		QueueDisplayStringWithNumber (3833);
		SetFlag ("TreehouseExaminedSink");
		CheckAllTreehouseGoods ();
	}
}
