/*
 * Handles the tea-shop periwig. Examining shows one line, and interacting sets the shop's
 * smokeTimer to 20 before walking Nelly over and opening dPeriwig_root; the Sebastian interaction
 * queues four lines.
 */
using UnityEngine;
public class TeaShopPeriwigScript : ObjectInteractive
{
	public override void Examine (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject ();
		QueueDisplayStringWithNumber (2874);
	}
	public override void Interact (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		GameObject BG = ObjectInteractive.theCalls.FindBackgroundObject ();
		if (BG) {
			TeaShopBG TS = BG.GetComponent<TeaShopBG> ();
			if (TS) {
				TS.smokeTimer = 20;
			}
		}
		// wordsKnown goes back to 0 each time this conversation is started.
		SetValueForSetting("wordsKnown", 0);
		MoveNellyToPosition (new Vector3 (-3.977508f, -4.569199f, 21.50f), true);
		QueueAnimationForProtagonist ("LeftUpward");
		QueueDoDialogue ("dPeriwig_root", 1);
	}
	public override void InteractSebastian (RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory)
	{
		QueueDisplayStringWithNumber (4677);
		QueueDisplayStringWithNumber (4678);
		QueueDisplayStringWithNumber (4679);
		QueueDisplayStringWithNumber (4680);
	}
}
