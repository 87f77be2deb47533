/*
 * Slides a UI body between a hidden anchor and an origin anchor and can fade its child graphics
 * along with it. Show starts a blend by resetting progress to 0, and LateUpdate advances it to 1
 * and moves Body along the way. A Show request that reverses direction mid-blend is queued in
 * bFlipOnEnd and replayed once the current blend has finished. When a hide finishes with AlsoAlpha
 * set, the whole object and its linked targets are deactivated.
 */
#region

using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

#endregion

public class NCGUIPositionBlender : MonoBehaviour
{
	public GameObject Body; // will animate
	public GameObject Origin;
	public GameObject Hidden;

	public bool AlsoAlpha;

	public GameObject ToggleOnTarget;
	public GameObject DisableOnClose;
	public bool StartHidden;

	public float Rate = 1f;
	public List<GameObject> skipAlphaOnThese = new List<GameObject> ();

	/// <summary>
	/// Runs from 0 to 1, and 1 means idle; with Rate 1 a blend takes about one second, with Rate 2
	/// about half a second.
	/// </summary>
	float progress = 1f;
	bool bVisiblity = true;
	bool bFlipOnEnd = false;


	public bool isBlending {
		get {
			return (progress != 1f);
		}
	}

	public bool isVisible {
		get {
			return bVisiblity;
		}
	}



	public void Show (bool show)
	{
		
		// Asking for the state already current cancels any queued reversal.
		if (show == bVisiblity) {
			bFlipOnEnd = false;
		}
		if (show != bVisiblity) {
			// A reversal that arrives mid-blend is deferred rather than restarting from the
			// current position.
			if (progress < 1f) {
				bFlipOnEnd = true;
			} else {
				progress = 0f;
				bVisiblity = show;
				if (bVisiblity) {
					gameObject.SetActive (true);
					if (ToggleOnTarget) {
						ToggleOnTarget.SetActive (true);
					}
				}
			}

		} 
	}


	void Start ()
	{
		if (ToggleOnTarget) {
			ToggleOnTarget.SetActive (false);
		}
		if (Body) {
			if (Hidden) {
				// Making the anchors siblings of Body means moving Body never drags them along.
				Hidden.transform.SetParent (Body.transform.parent);
			} else {
				Hidden = null;
			}

			if (Origin) {
				Origin.transform.SetParent (Body.transform.parent);
			} else {
				Origin = null; 
			}
		}

		if (StartHidden) {
			// StartHidden needs Hidden to be assigned.
			Body.transform.position = Hidden.transform.position;
			progress = 1f;
			bVisiblity = false;
		}
	}


	void LateUpdate ()
	{
		
		if (progress < 1f && Body != null) {
			
			progress += Time.deltaTime * Rate;

			if (progress > 1f) {
				progress = 1f;
			}


			if (AlsoAlpha) { // and blending to discard/close
				// When hiding, alpha runs backwards: at progress 0.25 it is 0.75.
				float alph = progress;
				if (!bVisiblity) {
					alph = 1f - alph;
				}


				// Fetched every frame, so children added during a blend are faded too.
				Graphic[] cc = gameObject.GetComponentsInChildren<Graphic> ();

				foreach (Graphic ccx in cc) {

					bool bOK = true;
					if (skipAlphaOnThese != null) {
						if (skipAlphaOnThese.Contains (ccx.gameObject)) {
							bOK = false;
						}
					}

					if (bOK) {
						Color c1 = ccx.color;
						c1.a = alph;
						ccx.color = c1;
					}
				}
			}



			if (bVisiblity) {
				// Vector3.Slerp treats positions as vectors from the world origin, so the path can
				// curve instead of running straight.
				Body.transform.position = Vector3.Slerp (Hidden.transform.position, Origin.transform.position, progress);
			} else {
				Body.transform.position = Vector3.Slerp (Origin.transform.position, Hidden.transform.position, progress);
			}
		} else { // blending finished


			if (!bVisiblity) {
				if (AlsoAlpha) {
					// Only AlsoAlpha blenders deactivate on close; the others just rest at Hidden.
					gameObject.SetActive (false);
					if (ToggleOnTarget) {
						ToggleOnTarget.SetActive (false);
					}
					if (DisableOnClose) {
						DisableOnClose.SetActive (false);
					}
				}
			}

			if (bFlipOnEnd) {
				Show (!bVisiblity); // start blend in other direction (this happens after 1 frame of necessity)
				bFlipOnEnd = false;
			}
		}
	}
}
