/*
 * Handles clicks on a catch-all surface. Examining passes the hit to the background object's
 * Touched handler under the name "Background". Interacting runs actions for levels 16 and 32 only.
 * Using an inventory item just clears the selection and cursor. On level 32, two story flags pick
 * the branch: send the click to the village, step back and show a message, or defer to the
 * background.
 */
using UnityEngine;

public class ClickcatcherScript : ObjectInteractive
{
	public override void Examine (RaycastHit hit, PositionAndNameEventArgs posAName) {
	    BackgroundClassInteractive backInter = theCalls.FindBackgroundObject().GetComponent<BackgroundClassInteractive>();
	    if(backInter) {
	        posAName.Name = "Background";
	        backInter.Touched(hit, posAName);
	    }
	}	

	public override void Interact (RaycastHit hit, PositionAndNameEventArgs posAName) {
		// Any level other than 16 or 32 matches no case, so the click does nothing.
		switch(PersistentScript.GetLoadedLevel()) {
			case 16:
				MoveNellyToPosition(new Vector3(7.201129f, -4.547727f, 21.8f), true);
				QueueAnimationForProtagonist("RightUpward");
				break;
			case 32:
				theCalls.BlockTouchEvents();
				if(!GetFlag("snowbirdAttacked")) {
					GameObject village = theCalls.GameObjectFind("Village");
					if(village) {
						ClearingVillageScript clVillage = village.GetComponent<ClearingVillageScript>();
						if(clVillage) {
							clVillage.Interact(hit, posAName);
						}
					}
				}
				else if(!GetFlag("snowbirdHealed")) {
					GameObject nelly = theCalls.FindProtagonist();
					if(nelly) {
						// The protagonist is walked back to x = 1.86 and turned right only when
						// she stands to the right of it; otherwise the message plays where she is.
						if(nelly.transform.position.x > 1.86f) {
							theCalls.BlockTouchEvents();
							theCalls.ClearPathAndAnimations();
							QueueDoStepBackwardsToPositionWithSize(new Vector3(1.86f, -4.96f, 21.99f), 0.75f, 0.5f);
							QueueWait(0.5f);
							QueueAnimationForProtagonist("Right");
							QueueWait(0.5f);
						}
					}
					QueueDisplayStringWithNumber(4312);
					QueueUnblockTouchEvent();
				}
				else {
					BackgroundClassInteractive backInter = theCalls.FindBackgroundObject().GetComponent<BackgroundClassInteractive>();
				    if(backInter) {
				        posAName.Name = "Background";
				        backInter.Interact(hit, posAName);
				    }
				}
				break;
		}
	}
	
	public override void InteractInventory (RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory)
	{
		// On touch platforms any item use clears the selection. Elsewhere only a right click does,
		// so a left click leaves the item active.
		bool touch = PersistentScript.TouchPlatform;
		if(touch) {
			if((theAppInfos != null)) {
				theAppInfos.SetActiveInventory(string.Empty);
			}
			if((theGui != null)) {
				theGui.ChangeToRegularCursor();
			}
		}
		else if(posAName.RightClick) {
			if((theAppInfos != null)) {
				theAppInfos.SetActiveInventory(string.Empty);
			}
			if((theGui != null)) {
				theGui.ChangeToRegularCursor();
			}
		}
	}
}
