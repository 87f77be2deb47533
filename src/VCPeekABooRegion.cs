/*
 * Interact queues the "nellyPeeking" flag and Nelly's Interact animation, but only while the ray
 * is off. Examine acts only while the ray is on: it finds the "Light" object's VCLightScript and
 * calls DeactivateRay.
 */
using UnityEngine;

public class VCPeekABooRegion : ObjectInteractive {
	
	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName) {
		if(GetFlag("rayGunning")){
			return;
		}
		QueueSetFlag("nellyPeeking", true);
		QueueAnimationForProtagonist("Interact");
		
	}
	
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName) {
		if(!GetFlag("rayGunning")){
			return;
		}
		GameObject go = theCalls.GameObjectFind("Light");
		if(go){
			VCLightScript lo = go.GetComponent<VCLightScript>();
			if(lo){
				lo.DeactivateRay();
			}
		}
	}
}
