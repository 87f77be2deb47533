/*
 * Examining the picture shows three lines and interacting shows two; it sets no flag and does not
 * call CheckAllTreehouseGoods.
 */
using UnityEngine;
public class TreehousePictureScript : ObjectInteractive
{
	public override void Examine (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject ();
		QueueDisplayStringWithNumber (3838);
		QueueDisplayStringWithNumber (3839);
		QueueDisplayStringWithNumber (3840);
	}
	public override void Interact (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		QueueDisplayStringWithNumber (3841);
		QueueDisplayStringWithNumber (3842);
	}
}
