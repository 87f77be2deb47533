/*
 * Drives the claw-crane minigame. Each button object carrying this script reacts to a touch
 * according to its own GameObject name: "Activate" lowers and raises the claw, and the four
 * direction names step it across columns 0 to 3 and depth layers 0 to 2. Every instance shares the
 * ClawControllerScript on "Grabber". Its blocked flag is set on each press and cleared by a
 * delayed Raise method once the button pops back up, so presses cannot overlap. Timing is done
 * with Invoke chains: LowerArm schedules Grab, RaiseArm and RaiseAct, and grabberTakeItem
 * schedules RaiseObject, which either drops the prize again or, for Mono, starts Winner and
 * HideGame.
 */
using UnityEngine;
using System;

public class ClawActivateScript : ObjectInteractive
{
	/// <summary>
	/// Claw position saved by LowerArm before the descent; RaiseArm sends the claw back here.
	/// </summary>
	private Vector3 current = Vector3.zero;
	private MoveObject clawMO;
	private bool monoFound = false;
	/// <summary>
	/// Prize name chosen by grabberTakeItem, used bare or with "Parent" appended to find the prize;
	/// it keeps its old value when no prize matches.
	/// </summary>
	private string objectToCatch;
	private Vector3 originalObjectPos = Vector3.zero;
	/// <summary>
	/// How far LowerArm drops the claw on the current layer; RaiseObject and DropObject move the
	/// prize by this same amount.
	/// </summary>
	private float depthOfHand;
	private float speedOfGrab;
	private float timer;
	/// <summary>
	/// State shared by every button instance: blocked, monoFound, the claw's column and layer, and
	/// the prize flags.
	/// </summary>
	private ClawControllerScript clawCont;
	private MoveObject objectsMO;
	/// <summary>
	/// Shadow object and its MoveObject, looked up again on each DoMovement.
	/// </summary>
	private GameObject GrabShad = null;
	private MoveObject ShadMO = null;
	public override void Touched (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		// Input is ignored while another press is in progress or once Mono has been caught;
		// blocked is set before dispatch so a second touch before the delayed Raise method runs
		// does nothing.
		if (!clawCont.blocked && !clawCont.monoFound) {
			clawCont.blocked = true;
			string name = gameObject.name;
			// The button's own name selects the action, so one script serves the Activate button
			// and the four direction buttons.
			if (name.Equals ("Activate")) {
				LowerArm ();
			} else {
				DoMovement (name);
			}	
		}
	}

	private void MakeVisible ()
	{
		MakeInvisible ("ControllerDown");
		MakeVisible ("ControllerUp");
		clawCont.blocked = false;
	}

	private void RaiseAct ()
	{
		// Runs 2.4 s after LowerArm, so input stays blocked until the claw has gone down and
		// started back up.
		MakeInvisible ("ActivateDep");
		MakeVisible ("Activate");
		clawCont.blocked = false;
	}
	
	private void RaiseLeft ()
	{
		// RaiseLeft, RaiseRight, RaiseUp and RaiseDown do the same for the direction buttons, 0.5
		// s after DoMovement.
		MakeInvisible ("LeftDep");
		MakeVisible ("Left");
		clawCont.blocked = false;
	}
	
	private void RaiseRight ()
	{
		MakeInvisible ("RightDep");
		MakeVisible ("Right");
		clawCont.blocked = false;
	}
	
	private void RaiseUp ()
	{
		MakeInvisible ("UpDep");
		MakeVisible ("Up");
		clawCont.blocked = false;
	}
	
	private void RaiseDown ()
	{
		MakeInvisible ("DownDep");
		MakeVisible ("Down");
		clawCont.blocked = false;
	}

	private void LowerArm ()
	{
		DoSound ("woodCreakSound_1", "Activate");
		clawCont.blocked = true;
		MakeVisible ("ActivateDep");
		MakeInvisible ("Activate");
		Invoke ("RaiseAct", 2.4f);
		current = clawMO.GetPosition ();
		// Deeper layers lower the claw less and more slowly: layer 0 drops 1.65 at speed 1, layer
		// 2 only 0.75 at 0.8; on any other layer the previous depthOfHand and speedOfGrab stay in
		// use.
		if (clawCont.layer == 0) {
			depthOfHand = 1.65f;
			speedOfGrab = 1f;
		} else if (clawCont.layer == 1) {
			depthOfHand = 1.25f;
			speedOfGrab = 0.9f;
		} else if (clawCont.layer == 2) {
			depthOfHand = 0.75f;
			speedOfGrab = 0.8f;
		}
		
		// Example: on layer 1, where DoMovement puts the claw at y 1.2, the target is y 1.2 − 1.25
		// = −0.05 at speed 0.9.
		clawMO.SetTargetPosition (current + new Vector3 (0, -depthOfHand, 0), speedOfGrab);
		clawMO.Unsuspend ();
		// Grab closes the hand at 0.6 s, RaiseArm starts the return at 1.4 s, and RaiseAct frees
		// input at 2.4 s.
		Invoke ("Grab", 0.6f);
		Invoke ("RaiseArm", 1.4f);
	}
	public void grabberTakeItem ()
	{
		// Maps the claw's (column, layer) cell to a prize, caught only while the controller's
		// matching visible flag is true: (0,0) Baron, (0,2) Lep, (1,1) Ship, (3,1) Bottle, (3,2)
		// Coot, (2,0) Mono. With no match nothing is scheduled.
		if (clawCont.column == 0 && clawCont.layer == 0 && GameObject.Find ("Grabber").GetComponent<ClawControllerScript> ().baronVisible == true) {
			objectToCatch = "Baron";
			DoSqueak ();
			DoAnimationForObject ("Alt1", "Baron");
			Invoke ("RaiseObject", 0.5f);
		} else if (clawCont.column == 0 && clawCont.layer == 2 && GameObject.Find ("Grabber").GetComponent<ClawControllerScript> ().lepVisible == true) {
			objectToCatch = "Lep";
			DoSqueak ();
			DoAnimationForObject ("Alt1", "Lep");
			Invoke ("RaiseObject", 0.5f);
		} else if (clawCont.column == 1 && clawCont.layer == 1 && GameObject.Find ("Grabber").GetComponent<ClawControllerScript> ().shipVisible == true) {
			objectToCatch = "Ship";
			DoSqueak ();
			DoAnimationForObject ("Alt1", "Ship");
			Invoke ("RaiseObject", 0.5f);
		} else if (clawCont.column == 3 && clawCont.layer == 1 && GameObject.Find ("Grabber").GetComponent<ClawControllerScript> ().bottleVisible == true) {
			objectToCatch = "Bottle";
			DoSqueak ();
			DoAnimationForObject ("Alt1", "Bottle");
			Invoke ("RaiseObject", 0.5f);
		} else if (clawCont.column == 3 && clawCont.layer == 2 && GameObject.Find ("Grabber").GetComponent<ClawControllerScript> ().cootVisible == true) {
			objectToCatch = "Coot";
			DoSqueak ();
			DoAnimationForObject ("Alt1", "Coot");
			Invoke ("RaiseObject", 0.5f);
		} else if (clawCont.column == 2 && clawCont.layer == 0 && GameObject.Find ("Grabber").GetComponent<ClawControllerScript> ().monoVisible == true) {
			objectToCatch = "Mono";
			DoSqueak ();
			DoAnimationForObject ("Alt1", "Mono");
			Invoke ("RaiseObject", 0.5f);
			// Catching Mono sets monoFound on the controller, which locks out Touched, and on this
			// instance, which sends RaiseObject down the winning path.
			GameObject.Find ("Grabber").GetComponent<ClawControllerScript> ().monoFound = true;
			monoFound = true;
		}
		
		// Both animators get FoundMono on every call, false unless this instance has caught Mono.
		Animator anim = GameObject.Find ("GrabberHand").GetComponent<Animator> ();
		anim.SetBool ("FoundMono", monoFound);
		Animator animR = GameObject.Find ("GrabShadow").GetComponent<Animator> ();
		animR.SetBool ("FoundMono", monoFound);
	}

	private void Winner ()
	{
		// Swaps Mono's display objects for the chute and game-dark objects at once, blocks input
		// for 12 s and queues the closing scene; monoLove and justSolvedLove are set with SetFlag
		// as Winner runs, not through the queue.
		MakeInvisible ("MonoDark");
		MakeInvisible ("MonoLight");
		MakeVisible ("Chute Mono");
		MakeVisible ("GameDark");
		QueueBlockInputForSeconds (12);
		QueueWait (1);
		QueueAnimationForProtagonist ("ModifiedInteract");
		QueueWait (1);
		QueueMakeInvisibleByName ("Chute Mono");
		QueueWait (1);
		QueueAnimationForProtagonist ("Left");
		MoveNellyToPosition (new Vector3 (-0.71f, -5.64f, 21.5f));
		QueueAnimationForProtagonist ("RightUpward");
		QueueAnimationWithNameForObjectName ("Left", "Chica");
		
		QWait (0.5f);
		QueueDisplayStringWithNumber (4054);
		QueueAnimationWithNameForObjectName ("Interact", "Chica");
		QWait (1.5f);
		QueueDisplayStringWithNumber (4055);
		QueueAnimationForProtagonist ("Interact");
		QueueWait (0.2f);
		
		QueueAnimationWithNameForObjectName ("ModifiedInteract", "Chica");
		QueueWait (0.5f);
		QueueDisplayStringWithNumber (4056);
		
		QueueDisplayStringWithNumber (4057);
		QueueDisplayStringWithNumber (4058);
		QueueDisplayStringWithNumber (4059);
		
		
		// HideChica runs at this point in the queue, disabling Chica's collider and fading her
		// out.
		QueueInvokeInThisObject ("HideChica");
		QueueWait (2);
		QueueAnimationForProtagonist ("Downward");
		QueueDisplayStringWithNumber (4060);
		SetFlag ("monoLove");
		SetFlag ("justSolvedLove");
		
	}

	private void HideChica ()
	{
		ObjectInteractive.theCalls.DisableCollider ("Chica");
		ObjectInteractive.theCalls.FadeOutObject ("Chica");
	}
	
	public void HideGame ()
	{
		// Closes the minigame: "MG" moves to (0, 11, 21.5) at speed 1, prize movement on the
		// controller is stopped and reset to 0, and the boardwalk, crane and prizes are shown
		// again.
		NCConsoleInputModule.Unresticted ();
		GameObject crane = ObjectInteractive.theCalls.GameObjectFind ("MG");
		if (crane != null) {
			MoveObject mo = crane.GetComponent<MoveObject> ();
			if (mo != null) {
				mo.SetTargetPosition (new Vector3 (0, 11, 21.5f), 1);
				mo.Unsuspend ();
			}
		}
		MakeInvisible ("wb3");
		GameObject.Find ("Grabber").GetComponent<ClawControllerScript> ().prizesMoving = false;
		GameObject.Find ("Grabber").GetComponent<ClawControllerScript> ().prizeToMove = 0;
		// Prizes are reset one second later only when this instance has not caught Mono.
		if (!monoFound)
			Invoke ("ResetPrizes", 1f);
		MakeVisible ("Boardwalk");
		MakeVisible ("Crane");
		MakeVisible ("Prizes");
		// Chica's collider comes back only while monoLove, set by Winner, is still unset.
		if (!GetFlag ("monoLove"))
			ObjectInteractive.theCalls.EnableCollider ("Chica");
		MakeInvisible ("Go Back");
		
		if (PersistentScript.MobilePlatform && PersistentScript.VerySmallScreen
		    ) {
			ObjectInteractive.theCalls.ZoomOutCameraSmall ();
		}
	}
	
	private void ResetPrizes ()
	{
		// Plays ModifiedInteract on each of the six prizes grabberTakeItem can catch, whether or
		// not it was caught.
		DoAnimationForObject ("ModifiedInteract", "Baron");
		DoAnimationForObject ("ModifiedInteract", "Coot");
		DoAnimationForObject ("ModifiedInteract", "Bottle");
		DoAnimationForObject ("ModifiedInteract", "Ship");
		DoAnimationForObject ("ModifiedInteract", "Lep");
		DoAnimationForObject ("ModifiedInteract", "Mono");
	}

	private void Grab ()
	{
		Animate ("GrabberHand", "Interact");
		Animate ("GrabShadow", "Interact");
	}

	private void Catch ()
	{
		Animate ("GrabberHand", "ModifiedInteract");
	}

	private void RaiseArm ()
	{
		DoSound ("woodCreakSound_1", "Activate");
		
		// The prize is lifted separately by RaiseObject; this only returns the claw and sets the
		// hand back to Idle.
		clawMO.SetTargetPosition (current, 1f);
		clawMO.Unsuspend ();
		Animate ("GrabberHand", "Idle");
	}

	private void Drop ()
	{
		if (objectsMO != null && originalObjectPos != Vector3.zero) {
			objectsMO.SetTargetPosition (originalObjectPos, 0.3f);
			originalObjectPos = Vector3.zero;
			objectsMO = null;
		}
		Animate ("GrabberHand", "Idle");
	}
	
	private void RaiseObject ()
	{
		// Runs 0.5 s after a catch; for Mono, Winner and HideGame are both scheduled 1 s out.
		if (monoFound) {
			Invoke ("Winner", 1);
			Invoke ("HideGame", 1);
		}
		if (!objectToCatch.Equals (string.Empty)) {
			GameObject tempObject = ObjectInteractive.theCalls.GameObjectFind (objectToCatch + "Parent");
			if (tempObject != null) {
				objectsMO = tempObject.GetComponent<MoveObject> ();
				if (objectsMO != null) {
					originalObjectPos = objectsMO.GetPosition ();
					// Lifts the prize by depthOfHand from where it stands, at speed 1, for example
					// by 1.25 when LowerArm last ran on layer 1. A normal prize is dropped by
					// DropObject 1 s later, while Mono stays up.
					objectsMO.SetRelativeTargetPosition (new Vector3 (0, depthOfHand, 0), 1);
					objectsMO.Unsuspend ();
					if (!monoFound) {
						Invoke ("DropObject", 1.0f);
					} else {
						QueueWait (1.5f);
						QueueDisplayStringWithNumber (4812);
					}
				}
			}
		}

	}

	private void DropObject ()
	{
		// Sends the prize down by depthOfHand at speed 0.25, against the 1 used for lifting, then
		// plays Interact on it 0.5 s later; HideObject is scheduled even if the prize or its
		// MoveObject is missing.
		QueueDisplayRandom (4810, 4811);
		if (!objectToCatch.Equals (string.Empty)) {
			GameObject tempObject = ObjectInteractive.theCalls.GameObjectFind (objectToCatch + "Parent");
			if (tempObject != null) {
				objectsMO = tempObject.GetComponent<MoveObject> ();
				if (objectsMO != null) {
					originalObjectPos = objectsMO.GetPosition ();
					objectsMO.SetRelativeTargetPosition (new Vector3 (0, -depthOfHand, 0), 0.25f);
					objectsMO.Unsuspend ();
				}
			}
			Invoke ("HideObject", 0.5f);
		}
	}
	
	private void HideObject ()
	{
		DoAnimationForObject ("Interact", objectToCatch);
	}

	private void DoMovement (string dir)
	{
		// At an edge (layer 0 or 2, column 0 or 3) the cell is left unchanged, but the button is
		// still pressed and restored after 0.5 s.
		GrabShad = ObjectInteractive.theCalls.GameObjectFind ("GrabShadow");
		if (GrabShad) {
			ShadMO = GrabShad.GetComponent<MoveObject> ();
		}
		
		
		// Only the changed axis is overwritten; the other coordinates come from the claw's current
		// position, and z is set below from the final layer.
		Vector3 newPos = clawMO.GetPosition ();
		Vector3 shadSize = new Vector3 (1f, 1f, 1f);
		Vector3 shadPos = new Vector3 (.29f, 3.7f, 0f);
		// Up moves one layer back: 0→1 sets y 1.2, 1→2 sets y 1.5; Down mirrors it, down to y 1.0
		// at layer 0.
		if (dir.Equals ("Up")) {
			if (clawCont.layer == 0) {
				GrabberMoveSound ();
				newPos.y = 1.2f;	
				clawCont.layer = 1;
			} else if (clawCont.layer == 1) {
				GrabberMoveSound ();
				newPos.y = 1.5f;
				clawCont.layer = 2;
			}
			clawCont.blocked = true;
			MakeVisible ("UpDep");
			MakeInvisible ("Up");
			Invoke ("RaiseUp", 0.5f);
		} else if (dir.Equals ("Down")) {
			if (clawCont.layer == 2) {
				GrabberMoveSound ();
				newPos.y = 1.2f;	
				clawCont.layer = 1;
			} else if (clawCont.layer == 1) {
				GrabberMoveSound ();
				newPos.y = 1.0f;
				clawCont.layer = 0;
			}
			clawCont.blocked = true;
			MakeVisible ("DownDep");
			MakeInvisible ("Down");
			Invoke ("RaiseDown", 0.5f);
		} else if (dir.Equals ("Left")) {
			GrabberMoveSound ();
			if (clawCont.column == 1) {
				newPos.x = -2.55f;
				clawCont.column = 0;
			} else if (clawCont.column == 2) {
				GrabberMoveSound ();
				newPos.x = -0.95f;
				clawCont.column = 1;
			} else if (clawCont.column == 3) {
				GrabberMoveSound ();
				newPos.x = 1;
				clawCont.column = 2;
			}
			clawCont.blocked = true;
			MakeVisible ("LeftDep");
			MakeInvisible ("Left");
			Invoke ("RaiseLeft", 0.5f);
		} else if (dir.Equals ("Right")) {
			if (clawCont.column == 0) {
				GrabberMoveSound ();
				newPos.x = -.95f;
				clawCont.column = 1;
			} else if (clawCont.column == 1) {
				GrabberMoveSound ();
				newPos.x = 1.0f;
				clawCont.column = 2;
			} else if (clawCont.column == 2) {
				GrabberMoveSound ();
				newPos.x = 3.1f;
				clawCont.column = 3;
			}
			clawCont.blocked = true;
			MakeVisible ("RightDep");
			MakeInvisible ("Right");
			Invoke ("RaiseRight", 0.5f);
		}
		
		// Each layer fixes z, claw scale, hand sorting order and shadow scale together. Example:
		// Right from column 1 on layer 0 gives x 1.0, z 20.75, scale (0.85, 1, 1) and order 20.
		if (clawCont.layer == 0) {
			newPos.z = 20.75f;
			shadSize = new Vector3 (1.2f, 1.2f, 1f);
			shadPos = new Vector3 (.29f, 3.7f, 0f);
			clawMO.SetTargetSize (new Vector3 (0.85f, 1f, 1f));
			
			ObjectInteractive.theCalls.SetSortingLayerOrderByName (20, "GrabberHand");
		} else if (clawCont.layer == 1) {
			newPos.z = 21.05f;
			shadSize = new Vector3 (1.1f, 1.1f, 1f);
			shadPos = new Vector3 (.29f, 3.7f, 0f);
			clawMO.SetTargetSize (new Vector3 (0.75f, 0.85f, 0.85f));	
			ObjectInteractive.theCalls.SetSortingLayerOrderByName (16, "GrabberHand");
		} else if (clawCont.layer == 2) {
			newPos.z = 21.35f;
			shadSize = new Vector3 (1f, 1f, 1f);
			shadPos = new Vector3 (.29f, 3.7f, 0f);
			
			clawMO.SetTargetSize (new Vector3 (0.65f, 0.75f, 0.75f));
			ObjectInteractive.theCalls.SetSortingLayerOrderByName (10, "GrabberHand");
		}
		clawMO.SetTargetPosition (newPos);
		clawMO.Unsuspend ();
		// The shadow's relative offset is the same on every layer; only its size changes with
		// depth.
		if (ShadMO) {
			ShadMO.SetRelativeTargetPosition (shadPos, 0.65f, true);
			ShadMO.SetTargetSize (shadSize);
			ShadMO.Unsuspend ();
		}
	}

	private void Start ()
	{
		// Each button's Start caches the shared Grabber components and writes column 1, so the
		// claw starts in column 1; the shadow is placed at the offset DoMovement uses.
		clawMO = GameObject.Find ("Grabber").GetComponent<MoveObject> ();
		clawCont = GameObject.Find ("Grabber").GetComponent<ClawControllerScript> ();
		clawCont.column = 1;
		GrabShad = ObjectInteractive.theCalls.GameObjectFind ("GrabShadow");
		if (GrabShad) {
			GrabShad.transform.localPosition = new Vector3 (.29f, 3.7f, 0f);
		}
	}

	/// <summary>
	/// Interact and Examine are empty, so the buttons respond only to Touched.
	/// </summary>
	public override void Interact (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
	}

	public override void Examine (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
	}
}
