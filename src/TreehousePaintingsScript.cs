/*
 * Examining turns Nelly left instead of toward the object, shows two lines, records
 * TreehouseExaminedPaintings and runs CheckAllTreehouseGoods.
 */
using UnityEngine;
public class TreehousePaintingsScript : ObjectInteractive
{
	public override void Examine (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		QueueAnimationForProtagonist ("Left");
		QueueDisplayStringWithNumber (3827);
		QueueDisplayStringWithNumber (3828);
		SetFlag ("TreehouseExaminedPaintings");
		CheckAllTreehouseGoods ();
	}
}
