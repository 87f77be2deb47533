/*
 * Controls the hook character. While the main camera's x is above 0, it sets its Animator's
 * Direction parameter from the State values of the two gull animators. It also answers talk and
 * item use, and shares the Sandwich reveal by calling FalseGullRevealed on GullA. Interact records
 * when both gulls are solved and marks the hook active until HookNotActive is called.
 */
using UnityEngine;

public class GVillageHookScript : ObjectInteractive {

	/// <summary>
	/// Cached in Start. Update writes Direction to it every frame once both gull animators are
	/// found.
	/// </summary>
	private Animator hooksAnim;
	/// <summary>
	/// Public, but Update fills it itself whenever it is null.
	/// </summary>
	public Animator gullAAnim;
	private Animator gullBAnim;
	/// <summary>
	/// Set true by Interact and false only by HookNotActive; nothing in this class reads it.
	/// </summary>
	public bool hookHimselfActive;

	private Transform cameraTransform;


	// Use this for initialization
	void Start () {
		hooksAnim = gameObject.GetComponent<Animator>();
	}
	
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName) {
		NellyLookingDirectionTowardsThisObject ();
		QueueDisplayStringWithNumber (3036);
		
	}

	public void HookNotActive(){
		hookHimselfActive = false;
	}
	
	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName) {
		hookHimselfActive = true;
		if (GetFlag ("GullASolved") && GetFlag ("GullBSolved")) {
			// Combined flag, set directly whenever both gulls are solved at talk time; this class
			// never clears it.
			SetFlag("gullAAndGullBSolved", true);
			
		}
		MoveNellyToPosition (new Vector3 (14.15873f, -5.189002f, 21.9f), true);
		QueueAnimationForProtagonist("RightUpward");
		
		if (!GetFlag ("investigatingGull")) {
			QueueDoDialogue ("dHook_root", 1);
		} else if (!GetFlag("GullBExposed")) {
			QueueDoDialogue("dHook_question");
		} else {
			QueueDisplayStringWithNumber(3037);
		}
		// Set directly, while the chosen dialogue is only queued.
		SetFlag ("spokenToHook", true);
	}
	
	public override void InteractInventory(RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory) {
		if (activeInventory.Equals ("Sandwich")) {
			if (!GetFlag ("cluefood")) {
				QueueDisplayStringWithNumber (3038);
			} else if (!GetFlag ("GullASolved") || !GetFlag ("GullBSolved")) {
				QueueDisplayStringWithNumber (3039);
				QueueDisplayStringWithNumber (3040);
			} else if (GetFlag ("cluefood") && GetFlag ("GullASolved") && GetFlag ("GullBSolved")) {
				GameObject gullACheck = theCalls.GameObjectFind("GullA");
				if(gullACheck!= null){
					GVillageGullScript gullScript = gullACheck.GetComponent<GVillageGullScript>();
					if(gullScript != null){
						gullScript.FalseGullRevealed();
					}
				}
			}
		} else {
			QueueDisplayStringWithNumber (3041);
		}
	}

	public override void InteractSebastian(RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory) {
		QueueDisplayStringWithNumber (4710);
		QueueDisplayStringWithNumber (4711);
	}


	/// <summary>
	/// Gull lookups are retried each frame until both animators are cached. GullB is accepted only
	/// while its SpriteRenderer is enabled, so the hook does not track while GullB is hidden.
	/// </summary>
	void Update(){
		if (cameraTransform == null) {
			cameraTransform = Camera.main.transform;
		}
		if (cameraTransform) {
			if (cameraTransform.position.x > 0
			    ) {
				if (gullAAnim == null || gullBAnim == null) {
					GameObject gullACheck = theCalls.GameObjectFind ("GullA");
					GameObject gullBCheck = theCalls.GameObjectFind ("GullB");
					if (gullACheck && gullBCheck && gullBCheck.GetComponent<SpriteRenderer>().enabled) {
						gullAAnim = gullACheck.GetComponent<Animator> ();
						gullBAnim = gullBCheck.GetComponent<Animator> ();
					}
				}
				if (gullAAnim && gullBAnim) {
					int gullAState = gullAAnim.GetInteger ("State");
					int gullBState = gullBAnim.GetInteger ("State");
					
					// GullA in state 2 takes priority. For example, GullA 2 with GullB 3 gives
					// Direction 0, GullA 1 with GullB 3 gives 4, and both at 0 give 2.
					if (gullAState == 2) {
						hooksAnim.SetInteger ("Direction", 0);
					} else
					if (gullBState == 2 || gullBState == 3) {
						hooksAnim.SetInteger ("Direction", 4);
					} else {
						hooksAnim.SetInteger ("Direction", 2);
					}
				}
			}
		}
	}

}
