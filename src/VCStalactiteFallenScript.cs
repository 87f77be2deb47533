/*
 * Lets the player pick up the fallen stalactite: interacting switches off the light's ray and
 * shows the decoy, then collects the stalactite only if all villains are blinded.
 */
using UnityEngine;
using UnityEngine.UI;

public class VCStalactiteFallenScript : ObjectInteractive {

	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName) {
		
		QueueDisplayStringWithNumber(5091); // Oh, no... those guys sure are having all the fun~!

	}

	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName) {
		
		theCalls.BlockTouchEvents();

		// If the object or its VCLightScript is absent, the ray shutdown is skipped without error.
		GameObject theLight = theCalls.GameObjectFind("Light");
		if(theLight) {
			VCLightScript theScript = theLight.GetComponent<VCLightScript>();
			if(theScript) {
				theScript.DeactivateRay();
			}
		}

		QueueMakeVisibleByName("NellyDecoy");

		// Otherwise the collider stays enabled, so the interaction can be tried again after
		// nellyPeeking is set.
		if(GetFlag("allVillainsBlinded")) {
			QueueAnimationWithNameForObjectName("Interact", "NellyDecoy");

			QueueWait(0.9f);

			theCalls.QueueCollectToInventory("Stalactite");

			QueueMakeInvisibleByName("StalacHitter");
			theCalls.DisableCollider("stalacFallen");
		} else {

			SetFlag("nellyPeeking", true);
			QueueAnimationWithNameForObjectName("ModifiedInteract", "NellyDecoy");

		}

		QueueUnblockTouchEvent();
				
	}
	
}
