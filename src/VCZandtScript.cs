/*
 * While the ray minigame runs, interacting marks Zandt distracted, plays the beam animations and
 * registers Zandt once in the background's distractedQueue with a timestamp; otherwise it falls
 * back to the base interaction. Examining only speaks during the stand-off before winMinigame is
 * set.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class VCZandtScript : ObjectInteractive {

	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName) {
		
		if(GetFlag("standOff") && !GetFlag("winMinigame")) {
			
			QueueDisplayStringWithNumber(5036);
			
			if(GetFlag("ZandtDistracted") == true) {
				QueueDisplayStringWithNumber(5039);
			}
			
		}

	}

	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName) {

		if(GetFlag("minigameRunning") && GetFlag("rayGunning")) {
			theCalls.BlockTouchEvents();

			DoAnimationForObject("Interact", "Nelly");
			DoAnimationForObject("Interact", "LocketGlint");

			SetFlag("ZandtDistracted", true);
			QueueAnimationWithNameForObjectName("ModifiedInteract", "BeamTarget");

			// SFX : Control switches from Nelly to Villain, then lines move to locket instead of bat
			QueueDoSoundEffect("magnet");

			GameObject backgroundObject = theCalls.FindBackgroundObject();
			if(backgroundObject) {
				VolcanoCraterBG theScript = backgroundObject.GetComponent<VolcanoCraterBG>();
				if(theScript) {
					// The Contains check keeps Zandt from being enqueued twice or having
					// distractedTime reset by repeat clicks; the fall animation also plays only on
					// the first registration.
					if(!theScript.distractedQueue.Contains("Zandt")) {

						theScript.distractedQueue.Enqueue("Zandt");
						theScript.distractedTime = Time.time;

						QueueWait(0.1f);  // For a synchronized fall delay

						QueueAnimationWithNameForObjectName("MAlt2", "Zandt");
						
					}
				}
			}

			QueueUnblockTouchEvent();

		} else {

			base.Interact(hit, posAName);

		}

	}
	
}
