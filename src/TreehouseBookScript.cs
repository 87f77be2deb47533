/*
 * Examining the book records TreehouseExaminedBook and runs CheckAllTreehouseGoods; interacting
 * walks Nelly over, picks it up with a crouch, shows two lines and queues hasBook, which
 * TeaShopProfessorScript checks on hand-over.
 */
using UnityEngine;
public class TreehouseBookScript : ObjectInteractive
{
	public override void Examine (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject ();
		QueueDisplayStringWithNumber (3848);
		SetFlag ("TreehouseExaminedBook");
		CheckAllTreehouseGoods ();
	}
	public override void Interact (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		MoveNellyToPosition (new Vector3 (0.43f, -4.42f, 21f), true);
		QueueBlockTouchEvent ();
		QueueAnimationForProtagonist ("Left");
		CollectToInventoryCrouch ();
		QueueAnimationForProtagonist ("Downward");
		QueueDisplayStringWithNumber (3849);
		QueueDisplayStringWithNumber (3850);
		QueueSetFlag ("hasBook");
		QueueUnblockTouchEvent ();
	}
}
