/*
 * A stalactite the locket ray can tilt during the minigame. Interact plays the magnet steps and
 * then scares whichever of Baron, Baroness and Zandt are not yet distracted. The reaction depends
 * on how many stalactites are tilted. Using the Locket under the same flags runs Interact.
 */
using UnityEngine;

public class VCStalactite2Script : ObjectInteractive {
    
	public VCStalactite2Script() {
    }
    
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName) {
		NellyLookingDirectionTowardsThisObject();
		if(GetFlag("firstStalactiteSeen")){
			QueueDisplayStringWithNumber(4369);
			
		}else{
			
			 //id 4372
			QueueDisplayStringWithNumber(4372);
			
			SetFlag("firstStalactiteSeen", true);
		}
	}
	
	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName) {
        // With the minigame off, the ray off, or "vent0filled" already set, only string 4370 is
        // shown.
        if(GetFlag("minigameRunning") && GetFlag("rayGunning") && !GetFlag("vent0filled")){
			theCalls.BlockTouchEvents();
			
			DoAnimationForObject("Interact", "Nelly");
			DoAnimationForObject("Interact", "LocketGlint");
			QueueAnimationWithNameForObjectName("Alt1", "BeamTarget");
			QueueDoSoundEffect("magnet");
			QueueWait(1.0f);
			QueueBlockTouchEvent();
		 	// tilted counts this stalactite plus each other filled vent. It is 1 alone, 2 with
		 	// either "vent2filled" or vent 3 filled or nearly filled, and 3 with both.
		 	int tilted = 1;
			if(GetFlag("vent2filled")){
				tilted++;
			}
			if(GetFlag("vent3filled") || GetFlag("vent3NearlyFilled")){
				tilted++;
			}
			
			bool baron = GetFlag("BaronDistracted");
			bool baroness = GetFlag("BaronessDistracted");
			bool zandt = GetFlag("ZandtDistracted");
			// With all three distracted, nothing after the magnet steps is queued before the
			// unblock.
			if(!baron || !zandt || !baroness){
				
				if(tilted<=2){
					QueueBlockTouchEvent();
					if(!baroness){
						QueueAnimationWithNameForObjectName("Alt1", "Baroness");
					}
					QueueWait(0.1f);
					if(!baron){
						QueueAnimationWithNameForObjectName("Alt1", "Baron");
					}
					QueueWait(0.2f);
					if(!zandt){
						QueueAnimationWithNameForObjectName("Alt1", "Zandt");
					}
					theCalls.DisableCollider("stalac1");
				}else if(tilted>2){
    				
					// Reached only when tilted is 3. If Zandt is not distracted, it queues warning
					// 4623, the SMAlt3 reactions, the DeactivateLightray call and string 5075, and
					// no collider is disabled. Example: "vent2filled" and "vent3NearlyFilled" are
					// set and Zandt is not distracted.
					if(!zandt){//zandt is the last to be afraid
    					QueueBlockTouchEvent();
						if(!baron){
							QueueAnimationWithNameForObjectName("Interact", "Baron");
						}else if(!baroness){
							QueueAnimationWithNameForObjectName("Interact", "Baroness");
						}
						QueueWait(0.5f);
						QueueDisplayStringWithNumber(4623);
						QueueWait(0.5f);
						if(!baroness){
    						QueueAnimationWithNameForObjectName("SMAlt3", "Baroness");
						}
						QueueWait(0.1f);
						if(!baron){
    						QueueAnimationWithNameForObjectName("SMAlt3", "Baron");
						}
						QueueWait(0.2f);
						if(!zandt){
    						QueueAnimationWithNameForObjectName("SMAlt3", "Zandt");
						}
						QueueWait(0.1f);	
						QueueInvokeInFunctionCalls("DeactivateLightray");
						QueueWait(0.5f);
						//the purr of them ray guns overheating
						QueueDisplayStringWithNumber(5075);
    				}else{
						// Tilted is 3 but Zandt is already distracted, so the same Alt1 scare as
						// the lower count is used.
						QueueBlockTouchEvent();
					if(!baroness){
						QueueAnimationWithNameForObjectName("Alt1", "Baroness");
					}
					QueueWait(0.1f);
					if(!baron){
						QueueAnimationWithNameForObjectName("Alt1", "Baron");
					}
					QueueWait(0.2f);
					if(!zandt){
						QueueAnimationWithNameForObjectName("Alt1", "Zandt");
					}
					theCalls.DisableCollider("stalac1");
				}
				}
				
    		}
			QueueUnblockTouchEvent();
		}else{
			//id 4370
			QueueDisplayStringWithNumber(4370);
		}
		
	}
	
	public override void InteractInventory(RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory){
		
		if(GetFlag("minigameRunning") && activeInventory.Equals("Locket") && GetFlag("rayGunning")){
			Interact(hit, posAName);
		}
	}
}
