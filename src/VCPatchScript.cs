/*
 * Touch, examine, interact and item use on this object are all overridden with empty bodies, so
 * none of these inputs does anything here.
 */
using UnityEngine;

public class VCPatchScript : ObjectInteractive {
 
	
	
	public override void Touched(RaycastHit hit, PositionAndNameEventArgs posAName) {
		
	}
	
    public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName) {
    }

    
    public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName) {
    }
	
	
	public override void InteractInventory(RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory){
	}
	
}
