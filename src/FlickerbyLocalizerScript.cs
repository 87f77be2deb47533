/*
 * Sets up the Flickerby overlays on start and holds public methods that queue their lines. In FR
 * or ES it only enables an extra Image named Image plus the code; no English image is hidden. It
 * then branches on its own GameObject name: a wrapped overlay locks input and cursor, repeats the
 * lock 0.1 s later through CI and queues a line at 1.5 s through Talk, while the frame overlay
 * sets flickerbyShowHS and queues an introduction once. Unwrap swaps the wrapped frame for Frame
 * and Cloth and loads FlickerbyFrameOverlay; the remaining methods each queue fixed lines.
 */
using UnityEngine;
using UnityEngine.UI;

public class FlickerbyLocalizerScript : MonoBehaviour {
	/// <summary>
	/// Looked up again from the persistent object in each method before use rather than relying on
	/// the value from Start.
	/// </summary>
	FunctionCalls theCalls;
	public NCGUIOverlay toLoad;
	
	void Start ()
	{
		GameObject thePersistentScript1 = GameObject.FindGameObjectWithTag ("PersistentTag");
		if (thePersistentScript1) {
			PersistentScript thePersistentScript = thePersistentScript1.GetComponent<PersistentScript> ();
			string theSystemLanguage;
			string theName = "Image";
			theSystemLanguage = thePersistentScript.GetTheSystemLanguage ();
			if (!theSystemLanguage.Equals ("EN")) {
				if (theSystemLanguage.Equals ("FR") || theSystemLanguage.Equals ("ES")) {
					GameObject fullDescription = GameObject.Find (theName + theSystemLanguage);
					if (fullDescription) {
						Image theOriginalImage = fullDescription.GetComponent<Image> ();
						if (theOriginalImage) {
							theOriginalImage.enabled = true;
						}
					}
				}
			}

			theCalls = thePersistentScript1.GetComponent<FunctionCalls> ();


			// Both substrings must appear in this object's name; because this test comes first, a
			// name that also contains FrameOverlay takes only this branch.
			if (gameObject.name.Contains ("Overlay") && gameObject.name.Contains ("Wrapped")) {
				if (theCalls) {
					theCalls.BlockTouchEvents ();
					theCalls.MakeCursorInactive ();
					theCalls.ResetActiveItemInInventory ();
					// Invoke takes method names as strings, so renaming CI or Talk silently stops
					// these delayed calls.
					Invoke ("CI", 0.1f);
				}

				// Talk is scheduled even when theCalls was missing here, since it looks
				// FunctionCalls up again itself.
				Invoke ("Talk", 1.5f);				
			} else if (gameObject.name.Contains ("FrameOverlay") && theCalls) {
				SetFlag ();
				// introducedFlickerby is set through the queue, so the introduction is queued only
				// until that queued step has run.
				if (!theCalls.GetFlag ("introducedFlickerby")) {
					theCalls.QueueWait (0.5f);
					theCalls.QueueDisplayStringWithNumber (4479);
					theCalls.QueueSetFlag ("introducedFlickerby", true);
				}
			}

		}

		// Level 18 releases the script touch block whichever branch ran above, even when no
		// persistent object was found.
		if(PersistentScript.GetLoadedLevel () == 18) {
			Debug.Log ("unlocking");
			BackgroundEventsClass.DeactivateBlockTouchEventsForScript ();
		}
	}

	void SetFlag() {
		GameObject thePersistentScript4 = GameObject.FindGameObjectWithTag ("PersistentTag");
		theCalls = thePersistentScript4.GetComponent<FunctionCalls>();
		if(theCalls) {
			// flickerbyShowHS is kept as the inverse of learFlickerby: true until learFlickerby is
			// set.
			if(theCalls.GetFlag ("learFlickerby")) {
				theCalls.SetFlag ("flickerbyShowHS", false);
			} else {
				theCalls.SetFlag ("flickerbyShowHS", true);
			}
		}
	}

	public void CI() {
		GameObject thePersistentScript1 = GameObject.FindGameObjectWithTag ("PersistentTag");
		theCalls = thePersistentScript1.GetComponent<FunctionCalls> ();
		if (theCalls) {
			theCalls.BlockTouchEvents ();
			theCalls.MakeCursorInactive ();
		}
	}

	public void Talk() {
		GameObject thePersistentScript1 = GameObject.FindGameObjectWithTag ("PersistentTag");
		theCalls = thePersistentScript1.GetComponent<FunctionCalls> ();
		if (theCalls) {
			theCalls.HideInventory ();
			theCalls.QueueDisplayStringWithNumber (4480);
			theCalls.QueueUnblockTouchEvent ();
		}
	}

	public void Unwrap() {
		GameObject thePersistentScript1 = GameObject.FindGameObjectWithTag ("PersistentTag");
		theCalls = thePersistentScript1.GetComponent<FunctionCalls> ();

		if (theCalls) {
			theCalls.CollectToInventory ("Frame");
			theCalls.CollectToInventory ("Cloth");
			theCalls.DoSound("cloth_unwrap");
			// Touch is unblocked directly, matching the BlockTouchEvents calls made when the
			// wrapped overlay started.
			theCalls.UnblockTouchEvents ();
			theCalls.RemoveFromInventory ("Frame Wrapped");

			// The wrapped overlay is cleared before FlickerbyFrameOverlay loads, replacing the
			// wrapped view with the frame view.
			NCGUI.ClearOverlay(false);
			NCGUI.LoadAndShowOverlayFromResources ("FlickerbyFrameOverlay", null);
		}
	}

	public void Board() {
		Debug.Log("board");
		GameObject thePersistentScript1 = GameObject.FindGameObjectWithTag ("PersistentTag");
		theCalls = thePersistentScript1.GetComponent<FunctionCalls> ();
		if (theCalls) {
			theCalls.QueueDisplayStringWithNumber (4481);
			theCalls.QueueDisplayStringWithNumber (4482);
			theCalls.QueueDisplayStringWithNumber (4942);
		}
	}

	public void Zandt() {
		GameObject thePersistentScript1 = GameObject.FindGameObjectWithTag ("PersistentTag");
		theCalls = thePersistentScript1.GetComponent<FunctionCalls> ();
		if (theCalls)
			theCalls.QueueDisplayStringWithNumber (4483);
	}

	public void Champagne() {
		GameObject thePersistentScript1 = GameObject.FindGameObjectWithTag ("PersistentTag");
		theCalls = thePersistentScript1.GetComponent<FunctionCalls> ();
		if (theCalls) {
			theCalls.QueueDisplayStringWithNumber (4484);
			theCalls.QueueDisplayStringWithNumber (4485);
		}
	}

	public void Airship() {
		GameObject thePersistentScript1 = GameObject.FindGameObjectWithTag ("PersistentTag");
		theCalls = thePersistentScript1.GetComponent<FunctionCalls> ();
		if (theCalls)
			theCalls.QueueDisplayStringWithNumber (4486);
	}

	public void Lear() {
		GameObject thePersistentScript1 = GameObject.FindGameObjectWithTag ("PersistentTag");
		theCalls = thePersistentScript1.GetComponent<FunctionCalls> ();
		if (theCalls)
			theCalls.QueueDisplayStringWithNumber (4487);
	}
}
