/*
 * Examining is sent on to the background. Interacting stops current movement for a gamepad, or
 * walks Nelly to a fixed spot for touch, and then runs DoInteract. DoInteract picks a commodore
 * scene from flags. While knowsRightShip or knowsBaronDest is missing, a hint scene plays. With
 * both known and harbourPass not yet set, a pass scene plays once; it sets harbourPass and calls
 * MakeOverlayDisappear.
 */
using UnityEngine;

public class RQShipsOverlay : ObjectInteractive {
	
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName){
		BackgroundClassInteractive backGround = theCalls.FindBackgroundObject ().GetComponent<BackgroundClassInteractive> ();
		if(backGround){
			posAName.Name = "Background";
			backGround.Touched (hit, posAName);
		}
	}
	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName){
		if (posAName.ByGamePad) {
			theCalls.BlockTouchEvents ();
			theCalls.ClearPathAndAnimations ();
		} else {
			MoveNellyToPosition (new Vector3 (6.1f, -2.94f, 21.99f), true);
			QueueBlockTouchEvent ();
		}
		QueueInvokeInThisObject ("DoInteract");
	}
	public void DoInteract(){
		if (!theAppInfos.Get ("knowsRightShip") || !theAppInfos.Get ("knowsBaronDest")) {
			QueueBlockTouchEvent ();//Blockoi touchEventit
			QueueAnimationWithNameForObjectName ("Appear", "Commodore");
			QueueWait (0.2f);
			QueueDisplayStringWithNumber (3209);
			QueueWait (0.1f);
			QueueAnimationForProtagonist ("LeftDownward");
			QueueDisplayStringWithNumber (3210);
			QueueWait (0.1f);
			QueueAnimationWithNameForObjectName ("ModifiedIdle", "Commodore");
			QueueWait (0.5f);
			QueueDisplayStringWithNumber (3211);
			QueueDisplayStringWithNumber (3212);
			QueueDisplayStringWithNumber (3213);
			QueueDisplayStringWithNumber (3214);
			QueueDisplayStringWithNumber (3215);
			MoveNellyToPosition (new Vector3 (3.6f, -3.7f, 21.99f));
			QueueAnimationWithNameForObjectName ("ModifiedIdle", "Commodore");
			// Choosing the hint: if knowsBaronDest is unset, strings 3216 and 3217 show;
			// otherwise, if knowsRightShip is unset, 3218 shows.
			if (!GetFlag ("knowsBaronDest")) {
				QueueAnimationForProtagonist ("Downward");
				QueueWait (0.1f);
				QueueDisplayStringWithNumber (3216);
				QueueDisplayStringWithNumber (3217);
			}else if(!GetFlag("knowsRightShip")){
				QueueAnimationForProtagonist ("Downward");
				QueueWait (0.1f);
				QueueDisplayStringWithNumber (3218);
			}
			QueueUnblockTouchEvent ();
		} else if(!GetFlag("harbourPass")){
			QueueBlockTouchEvent ();//Blockoi touchEventit
			QueueAnimationWithNameForObjectName ("Appear", "Commodore");
			QueueWait (0.2f);
			QueueDisplayStringWithNumber (3219);
			QueueWait (0.1f);
			QueueAnimationForProtagonist ("LeftDownward");
			QueueDisplayStringWithNumber (3220);
			QueueWait (0.1f);
			QueueAnimationWithNameForObjectName ("ModifiedIdle", "Commodore");
			QueueWait (0.4f);
			QueueWait (0.1f);
			QueueDisplayStringWithNumber (3221);
			QueueDisplayStringWithNumber (3222);
			QueueAnimationWithNameForObjectName ("Appear", "Commodore");
			QueueWait (0.1f);
			QueueAnimationWithNameForObjectName ("ModifiedAppear", "Commodore");
			QueueWait (0.5f);
			QueueDisplayStringWithNumber (3223);
			QueueDisplayStringWithNumber (3224);
			QueueWait (0.5f);
			QueueDisplayStringWithNumber (3225);
			QueueAnimationWithNameForObjectName ("ModifiedIdle", "Commodore");
			QueueInvokeInThisObject ("MakeOverlayDisappear");
			QueueSetFlag( "harbourPass", true);
			QueueUnblockTouchEvent ();
		}
		QueueSetFlag ("justStartedConversation", false);
	}
	private void MakeOverlayDisappear(){
		// Hides the ship layer and reveals Nethers. It then moves the background's far-right
		// position to the same spot that RQNethersScript walks Nelly to.
		MakeInvisible ("Ships", true);
		MakeVisible ("Nethers");
		BackgroundClassInteractive back = theCalls.FindBackgroundClassInteractive ();
		if (back) {
			back.PositionFarRight = new Vector3 (13.032f, -1.784252f, 21.99f);
		}
	}
}
