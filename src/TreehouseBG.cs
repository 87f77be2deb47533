/*
 * Plays the treehouse's first-visit scene with touch blocked throughout: after a pause, Trilby is
 * beamed to (1.29, −4.42, 21.99) and animated while Nelly turns and speaks, and touch is unblocked
 * after the last of four lines.
 */
using UnityEngine;
public class TreehouseBG : BackgroundClassInteractive
{
	public override void RoomFirstLoad ()
	{
		QueueBlockTouchEvent ();
		QueueWait (1);
		//move trilby hat
		QueueBeamObjectToPosition ("Trilby", new Vector3 (1.29f, -4.42f, 21.99f));
		QueueWait (1);
		QueueAnimationWithNameForObjectName ("Interact", "Trilby");
		QueueWait (0.5f);
		QueueAnimationForProtagonist ("LeftDownward");
		QueueDisplayStringWithNumber (3817);
		QueueAnimationWithNameForObjectName ("Idle", "Trilby");
		QueueWait (0.5f);
		QueueAnimationForProtagonist ("Downward");
		QueueWait (0.2f);
		QueueDisplayStringWithNumber (3818);
		QueueDisplayStringWithNumber (3819);
		QueueDisplayStringWithNumber (3820);
		QueueUnblockTouchEvent ();
	}
}
