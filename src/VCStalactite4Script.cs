using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Stalactite the player catches with the locket's reflected beam during the crater minigame;
/// catching it drives the villain-blinding sequence.
/// </summary>
public class VCStalactite4Script : ObjectInteractive {

	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName) {

		NellyLookingDirectionTowardsThisObject();
		
		// The flag is set on the first examine, so the hint about dropping a rock shows once and
		// the later line after that.
		if(GetFlag("firstStalactiteSeen")) {
			
			QueueDisplayStringWithNumber(4371);  // Only stalactite that remains is the biggest one.  Not sure I can use this one.
			
		} else {
			
			QueueDisplayStringWithNumber(4372);  // Can drop a rock large enough into bigger mouth.
			SetFlag("firstStalactiteSeen", true);
			
		}

	}

	/// <summary>
	/// Runs only while the minigame and beam are both active and vent 3 is neither filled nor
	/// nearly filled; anything else gives the "can't use hands" line.
	/// </summary>
	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName) {
		// ray stuff is here :D

		if(GetFlag("minigameRunning") && GetFlag("rayGunning") && !GetFlag("vent3filled") && !GetFlag("vent3NearlyFilled") ) {
						
			// Touch is blocked at once so a second tap can't start another sequence before the
			// queued block takes effect.
			theCalls.BlockTouchEvents();
			
			DoAnimationForObject("Interact", "Nelly");
			DoAnimationForObject("Interact", "LocketGlint");
			QueueAnimationWithNameForObjectName("Alt3", "BeamTarget");
			
			// SFX : Stalactite Zips visibly and accelerates noticeably in the bat's direction
			QueueDoSoundEffect("magnet");
			
			QueueWait(1.0f);

			QueueBlockTouchEvent();
			// Starts at 1 for this stalactite. Vent 0 and vent 2 each add one, so the count runs 1
			// to 3.
			int blindedVillains = 1;
			if(GetFlag("vent0filled")) {
				blindedVillains += 1;
			}
			if(GetFlag("vent2filled")) {
				blindedVillains += 1;
			}

			bool theBottomBlinded, thePlusBlinded, theWindowBlinded;
			// The lights are blinked in the following order: Bottom (1), Plus (2), Window (3).
			theBottomBlinded = GetFlag("BaronDistracted");
			thePlusBlinded = GetFlag("BaronessDistracted");
			theWindowBlinded = GetFlag("ZandtDistracted");

			// When all three villains are already distracted, nothing is queued and only the
			// closing unblock runs.
			if(!theBottomBlinded || !theWindowBlinded || !thePlusBlinded) {
				
				// With 2 or fewer, each villain not yet distracted blinks in the order Baroness,
				// Baron, Zandt, with 0.1 s and 0.2 s gaps.
				if(blindedVillains <= 2) {
					QueueBlockTouchEvent();

					if(!thePlusBlinded) {
					QueueAnimationWithNameForObjectName("Alt3", "Baroness");
					}

					QueueWait(0.1f);

					if(!theBottomBlinded) {
						QueueAnimationWithNameForObjectName("Alt3", "Baron");
					}

					QueueWait(0.2f);

					if(!theWindowBlinded) {
					QueueAnimationWithNameForObjectName("Alt3", "Zandt");
					}

					// The collider is disabled and the flag set right away, not queued, so the
					// guard above rejects a repeat tap at once.
					theCalls.DisableCollider("stalac3");
					SetFlag("vent3NearlyFilled", true);

				} else if(blindedVillains > 2) {
				
					// Overflow path: 3 counted while Zandt is still undistracted turns off the
					// light ray. It leaves vent3NearlyFilled unset and the collider enabled.
					if(!theWindowBlinded) {
					QueueBlockTouchEvent();

					// Zandt isn't blind and needs a beam target...
					if(!theBottomBlinded) {
						QueueAnimationWithNameForObjectName("SecondModifiedInteract", "Baron");
					} else if(!thePlusBlinded) {
						QueueAnimationWithNameForObjectName("SecondModifiedInteract", "Baroness");
					}
					
					QueueWait(0.5f);

					QueueDisplayStringWithNumber(4623);  // Whoa, way too full.
					
					QueueWait(0.5f);

					// Blink the three
					if(!thePlusBlinded) {
						QueueAnimationWithNameForObjectName("SMAlt3", "Baroness");
					}

					QueueWait (0.1f);

					if(!theBottomBlinded) {
						QueueAnimationWithNameForObjectName("SMAlt3", "Baron");
					}
					
					QueueWait (0.2f);

					if(!theWindowBlinded) {
						QueueAnimationWithNameForObjectName("SMAlt3", "Zandt");
					}
					
					QueueWait (0.1f);

					QueueInvokeInFunctionCalls("DeactivateLightray");
									
					QueueWait(0.5f);
					
					QueueDisplayStringWithNumber(5075);  // It's overflow time!

					} else {
						QueueBlockTouchEvent();

						if(!thePlusBlinded) {
						QueueAnimationWithNameForObjectName("Alt3", "Baroness");
						}

						QueueWait(0.1f);

						if(!theBottomBlinded) {
							QueueAnimationWithNameForObjectName("Alt3", "Baron");
						}

						QueueWait(0.2f);

						if(!theWindowBlinded) {
						QueueAnimationWithNameForObjectName("Alt3", "Zandt");
						}

						theCalls.DisableCollider("stalac3");
						SetFlag("vent3NearlyFilled", true);
					}
				
				}
				
			} // end if for villains being already blinded
			
			QueueUnblockTouchEvent();
		
		} else {
		
			QueueDisplayStringWithNumber(4370);  // Need some way to catch it, can't use hands.
		
		}

	}

	/// <summary>
	/// Only the locket works, and only while the minigame and beam are running; other items do
	/// nothing.
	/// </summary>
	public override void InteractInventory(RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory) {

		if(GetFlag("minigameRunning") && activeInventory.Equals("Locket")) {
			if(GetFlag("rayGunning")) {

			Interact(hit, posAName);
				
			}

		}

	}
	
}
