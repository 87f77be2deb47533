/*
 * Examining turns Nelly left instead of toward the object, shows two lines, records
 * TreehouseExaminedPianola and runs CheckAllTreehouseGoods.
 */
using UnityEngine;
public class TreehousePianolaScript : ObjectInteractive
{
	public override void Examine (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		QueueAnimationForProtagonist ("Left");
		QueueDisplayStringWithNumber (3829);
		QueueDisplayStringWithNumber (3830);
		SetFlag ("TreehouseExaminedPianola");
		CheckAllTreehouseGoods ();
	}
}
