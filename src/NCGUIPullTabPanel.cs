/*
 * Pull-out panel constrained to slide along MovementRange from its anchored home at zero. When it
 * is not dragged, locked or blending, it springs back home; BlendToLock animates it out to full
 * range. After every move, CorrectPosition projects the position onto the axis and clamps it,
 * updates Locked, and detects seat/unseat transitions, which can hold a static scene-input lock
 * counter shared by all panels. While a dialogue choice, touch block, bubble or empty inventory
 * applies, the panel snaps home and AlphaOut fades to AlphaOnIn.
 */
#region

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

#endregion

public class NCGUIPullTabPanel : MonoBehaviour, IPointerClickHandler
{
	/// <summary>
	/// Last instance to run Start; ClearLockStatic acts on it.
	/// </summary>
	static NCGUIPullTabPanel me = null;
	public  GameObject 		TheLargeTab;
	public  Vector2			MovementRange;
	public 	bool 			LocksOnMax = true;

	RectTransform 			myTrans;
	public bool				Locked = false;
	bool					bBlendingToLock;
	float					lockBlend;
	int						drags = 0;
	float					flastDrag = 0f;
	Vector2					startPo = (Vector2)Vector3.zero;
	public float 			AlphaOnOut = 1f;
	public float			AlphaOnIn = 0.2f;
	float					lockBlendMult = 2f;

	float					lastAnchorMag = 0f;

	bool					bUnseated = false;


	public UnityEvent 		onClick;
	public UnityEvent 		onUnseat;
	public UnityEvent 		onSeat;

	public bool             LocksSceneInputWhenUnseated;
	bool                    bPersonallyLockedInput = false;

	/// <summary>
	/// Number of panels currently holding a scene-input lock, shared across all instances.
	/// </summary>
	static int              categoryInputLocks = 0;

	static bool				sceneInputLocksSuppressed = false;
	public static bool		HasLockedSceneInput {
		get {
			if (sceneInputLocksSuppressed) {
				return false;
			}
			return (categoryInputLocks > 0);
		}
	}
	public static bool 		SuppressSceneInputLocks {
		set {
			sceneInputLocksSuppressed = value;
		}
	}

	public Image			AlphaOut;

	void Start ()
	{
		myTrans = this.GetComponent<RectTransform> ();
		if (!myTrans) {
			Destroy (this);
		}
		startPo = myTrans.anchoredPosition;

		if (NCGUI.bUsePickerFrame) {
			if (TheLargeTab) {
				TheLargeTab.SetActive (true);
			}
		}


		me = this;

		if (PersistentScript.NonLinearGammaPlatform && PersistentScript.VerySmallScreen) {
			// For example, 0.2 becomes 0.24.
			AlphaOnIn = 1.2f * AlphaOnIn;
		}
	}

	public void BlendToLock(float mult) 
	{
		// Ignored while the panel is already out or already blending.
		if (!NCGUI.IsDialogueChoiceActive () && !NCGUI.IsBubbleActive () && !BackgroundEventsClass.TouchIsBlocked () && Inventory.NoOfItemsInInventory () != 0) {
			if (!bBlendingToLock) {
				if (!bUnseated) {
					bBlendingToLock = true;
					lockBlend = 0f;
					lockBlendMult = mult;
				}
			}
		}
	}

	void LateUpdate()
	{
		if (NCGUI.IsDialogueChoiceActive () || BackgroundEventsClass.TouchIsBlocked () || (NCGUI.IsBubbleActive () && !NCGUI.justPickedInventory) || Inventory.NoOfItemsInInventory () == 0) {
			if (bBlendingToLock) {
				bBlendingToLock = false;
			} 

			if (AlphaOut != null) {
				Color c = AlphaOut.color;
				c.a = AlphaOnIn;
				AlphaOut.color = c;
			}

			if (myTrans.anchoredPosition != Vector2.zero) {
				myTrans.anchoredPosition = Vector2.zero;
				CorrectPosition ();
			}
			return;
		}

		if (AlphaOut) {
			// m is the fraction of the full pull, so halfway out gives an alpha midway between
			// AlphaOnIn and AlphaOnOut.
			float m = myTrans.anchoredPosition.magnitude / MovementRange.magnitude;
			Color c = AlphaOut.color;
			c.a = Mathf.Lerp (AlphaOnIn, AlphaOnOut, m);
			AlphaOut.color = c;
		}

		if (bBlendingToLock) {
			// Unscaled time keeps the blend running when timeScale is 0; a mult of 6 reaches full
			// range in about 1/6 second.
			lockBlend += (Time.unscaledDeltaTime * lockBlendMult);
			lockBlend = Mathf.Clamp (lockBlend, 0f, 1f);
			myTrans.anchoredPosition = lockBlend * MovementRange;
			CorrectPosition ();
			if (lockBlend == 1f) {
				bBlendingToLock = false;
			}
		} else {
			
			// Spring-back waits 0.1 seconds after the last drag update.
			if (drags == 0 && !Locked && (Time.timeSinceLevelLoad - flastDrag) > 0.1f) {
				// Moves toward home at 666 units per second, about 11 units a frame at 60 fps; the
				// check below lands it exactly on zero instead of overshooting.
				Vector2 wax = -myTrans.anchoredPosition.normalized * Time.unscaledDeltaTime * 666f;

				float wm = wax.magnitude;
				float m = myTrans.anchoredPosition.magnitude;

				if (wm > m) {
					wax = -myTrans.anchoredPosition;
				}

				myTrans.anchoredPosition += wax;
				CorrectPosition ();
			}
		}
	}

	internal void IsDragging(bool v) 
	{
		if (v) {
			drags++;
		} else {
			drags--;
		}

	}

	internal void PullTabDragTo(Vector3 position) 
	{
		if (bBlendingToLock) {
			return;
		}
		flastDrag = Time.timeSinceLevelLoad;
		transform.position = position;
		CorrectPosition ();
	}

	void CorrectPosition() 
	{
		if (NCGUI.bUsePickerFrame) {
			if (TheLargeTab) {
				TheLargeTab.SetActive (true);
			}
		}

		Vector2 unit = MovementRange.normalized;
		float maxMag = MovementRange.magnitude;

		Vector3 unit3 = (Vector3)unit;
		Vector3 current = myTrans.anchoredPosition;
		// Off-axis movement is dropped: with range (0,100), a position of (30,140) projects to
		// (0,140) and is then clamped to (0,100).
		Vector3 localProject = Vector3.Project (current, unit3);

		float localMag = localProject.magnitude;

		if (localMag >= maxMag) {
			localProject = localProject.normalized * maxMag;
			if (LocksOnMax) {
				// Locked is set only when adding MovementRange to the offset from startPo
				// lengthens it, meaning the offset does not point strongly against the range.
				if ((myTrans.anchoredPosition - startPo + MovementRange).magnitude > (myTrans.anchoredPosition - startPo).magnitude) {
					Locked = true;
				}
			}
		} else {
			if (LocksOnMax) {
				Locked = false;
			}
		}

		myTrans.anchoredPosition = localProject;
		float afc = localProject.sqrMagnitude;

		// afc is a squared length, so the 0.1 threshold is about 0.32 units; only the crossing
		// between frames fires seat or unseat.
		if (afc > 0.1f) {
			if (lastAnchorMag <= 0.1f) {
				onUnseat.Invoke ();
				Unseat ();
				bUnseated = true;
			}
		} else {
			if (lastAnchorMag > 0.1f) {
				Reseat ();
				bUnseated = false;
			}
		}		

		lastAnchorMag = afc;
	}

	void OnDestroy()
	{
		// Releases any held lock so the shared counter is not left raised.
		Reseat ();
	}

	void Reseat()
	{
		if (bPersonallyLockedInput) {
			bPersonallyLockedInput = false;
			categoryInputLocks--;
		}
		if (onSeat != null) {
			onSeat.Invoke ();
		}
		// Set by UnlockAndSleep, so the panel disables itself once it is back home until Wakeup
		// runs.
		if (disableOnseat) {
			this.enabled = false;
		}
	}

	void Unseat()
	{
		if (onUnseat != null) {
			onUnseat.Invoke ();
		} 
		if (LocksSceneInputWhenUnseated) {
			// The flag limits each panel to contributing at most one lock.
			if (!bPersonallyLockedInput) {
				bPersonallyLockedInput = true;
				categoryInputLocks++;
			}
		}

	}

	public void ShowInventory()
	{
		BlendToLock (6f);
	}

	public void HideInventory()
	{
		ClearLock ();
	}


	public static void ClearLockStatic()
	{
		if (me) {
			me.ClearLock ();
		}
	}


	public void ClearLock()
	{
		// Clearing Locked lets LateUpdate resume the spring-back.
		Locked = false;
		NCGUI.ClearPicker ();
		NCGUI.justPickedInventory = false;
	}

	public void OnPointerClick(PointerEventData ed)
	{
		if (onClick != null) {
			onClick.Invoke ();
		}
	}

	bool disableOnseat = false;
	internal void UnlockAndSleep()
	{
		Locked = false;
		disableOnseat = true;
	}

	internal void Wakeup ()
	{
		if (NCGUI.bUsePickerFrame) {
			if (TheLargeTab) {
				TheLargeTab.SetActive (true);
			}
		}
		disableOnseat = false;
		this.enabled = true;
	}
}
