/*
 * Mirrors VCStalactite2Script but is guarded by "vent2filled". It counts "vent0filled" and vent 3
 * toward tilted, uses Alt2 reactions and ModifiedInteract for the warning, and disables the
 * collider "stalac2".
 */
using UnityEngine;

public class VCStalactite3Script : ObjectInteractive {
    
	public VCStalactite3Script() {
    }
    
		
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName) {
		NellyLookingDirectionTowardsThisObject();
		if(GetFlag("firstStalactiteSeen")){
			//id 4371
			QueueDisplayStringWithNumber(4371);
		}else{
			 //id 4372
			QueueDisplayStringWithNumber(4372);
			SetFlag("firstStalactiteSeen", true);
		}
	}
	
	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName) {
        // Touch is blocked at once, a block is queued again after the one-second magnet wait, and
        // it is unblocked at the end of the queue.
        if(GetFlag("minigameRunning") && GetFlag("rayGunning") && !GetFlag("vent2filled")){
			theCalls.BlockTouchEvents();
			
			DoAnimationForObject("Interact", "Nelly");
			DoAnimationForObject("Interact", "LocketGlint");
			QueueAnimationWithNameForObjectName("Alt2", "BeamTarget");
			QueueDoSoundEffect("magnet");
    		QueueWait(1.0f);
			QueueBlockTouchEvent();
			
	
			// Example: "vent0filled" set and "vent3filled" unset gives tilted 2, so the Alt2 scare
			// below is used.
			int tilted = 1;
			if(GetFlag("vent0filled")){
				tilted++;
			}
			if(GetFlag("vent3filled") || GetFlag("vent3NearlyFilled")){
				tilted++;
			}
			
			bool baron = GetFlag("BaronDistracted");
			bool baroness = GetFlag("BaronessDistracted");
			bool zandt = GetFlag("ZandtDistracted");
			
			if(!baron || !zandt || !baroness){
				if(tilted<=2){
					QueueBlockTouchEvent();
					if(!baroness){
						QueueAnimationWithNameForObjectName("Alt2", "Baroness");
					}
					QueueWait(0.1f);
					if(!baron){
						QueueAnimationWithNameForObjectName("Alt2", "Baron");
					}
					QueueWait(0.2f);
					if(!zandt){
						QueueAnimationWithNameForObjectName("Alt2", "Zandt");
					}
					theCalls.DisableCollider("stalac2");
				}else if(tilted>2){
    				
					// The first undistracted of Baron, then Baroness, plays ModifiedInteract
					// before warning 4623; if both are distracted, neither plays.
					if(!zandt){//zandt is the last to be afraid
    					QueueBlockTouchEvent();
						if(!baron){
							QueueAnimationWithNameForObjectName("ModifiedInteract", "Baron");
						}else if(!baroness){
							QueueAnimationWithNameForObjectName("ModifiedInteract", "Baroness");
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
						// Invoked by name through the function calls object, not on this script.
						QueueInvokeInFunctionCalls("DeactivateLightray");
						QueueWait(0.5f);
						//the purr of them ray guns overheating
						QueueDisplayStringWithNumber(5075);
    				}else{
					// Tilted is 3 with Zandt already distracted, so it falls back to the Alt2
					// scare.
					QueueBlockTouchEvent();
					if(!baroness){
						QueueAnimationWithNameForObjectName("Alt2", "Baroness");
					}
					QueueWait(0.1f);
					if(!baron){
						QueueAnimationWithNameForObjectName("Alt2", "Baron");
					}
					QueueWait(0.2f);
					if(!zandt){
						QueueAnimationWithNameForObjectName("Alt2", "Zandt");
					}
					theCalls.DisableCollider("stalac2");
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
		// Using the Locket while the ray is on is the same as Interact; any other item does
		// nothing.
		if(GetFlag("minigameRunning") && activeInventory.Equals("Locket") && GetFlag("rayGunning")){
			Interact(hit, posAName);
		}
	}
}
