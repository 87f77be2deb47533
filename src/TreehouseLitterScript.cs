/*
 * Examining shows three lines separated by half-second waits, then records TreehouseExaminedLitter
 * and runs CheckAllTreehouseGoods; interacting only shows one line.
 */
using UnityEngine;
public class TreehouseLitterScript : ObjectInteractive
{
	public override void Examine (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject ();
		QueueDisplayStringWithNumber (3834);
		QueueWait (0.5f);
		QueueDisplayStringWithNumber (3835);
		QueueWait (0.5f);
		QueueDisplayStringWithNumber (3836);
		SetFlag ("TreehouseExaminedLitter");
		CheckAllTreehouseGoods ();
	}
	public override void Interact (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		QueueDisplayStringWithNumber (3837);
	}
}
