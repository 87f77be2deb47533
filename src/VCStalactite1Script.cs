/*
 * Examining any of the three stalactites first shows 4372 and sets the shared
 * "firstStalactiteSeen" flag, after which this one shows 4371. Interact shows 4370, and item use
 * does nothing.
 */
using UnityEngine;

public class VCStalactite1Script : ObjectInteractive {
    
	public VCStalactite1Script() {
    }
    
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName) {
		NellyLookingDirectionTowardsThisObject();
		if(GetFlag("firstStalactiteSeen")){
			QueueDisplayStringWithNumber(4371);
		}else{
			QueueDisplayStringWithNumber(4372);
			SetFlag("firstStalactiteSeen", true);
		}
	}
	
	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName) {
        
		QueueDisplayStringWithNumber(4370);
	}
	
	public override void InteractInventory(RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory){
	}
}
