/*
 * Tracks gamepad focus and overlay state for a point-and-click scene: it finds candidate objects
 * by tag or by Selectable component, enables or disables their Selectables to limit which ones can
 * be chosen, and tests the character's position against overlay colliders gathered into a static
 * dictionary. Most public entry points are static and go through static flags, and
 * StaticFocusToNelly reaches the instance set in Awake. Nearly every method first checks
 * DeactivateGamePad and returns a neutral value when it is set.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class NCConsoleInputModule : MonoBehaviour
{
	private string lastOverlayName = string.Empty;
	private Vector3 pushLook = Vector3zero;
	private Vector3 pushWalk = Vector3zero;
	private BackgroundEventsClass TheBgEvents;
	private GameObject persist2;
	public RectTransform WorldSelectionObject;
	public RectTransform ExitSelectionObject;
	private RawImage WorldSelectionImage;
	private RawImage ExitSelectionImage;
	private Selectable nellyFocus;
	private static readonly Vector3 Vector3zero = new Vector3( 0.0f, 0.0f, 0.0f );
	private static bool stopped = true;
	private Selectable currentFocus;
	private Transform nellyTransform;
	private Camera theCamera;
	private GameObject lastObject;
	private Vector3 lastObjectPos;
	private string lastName;
	private static bool noGamePad = true;
	private static bool noAllowedGamePad = true;
	public static bool deactivateSelectionPad = false;
	/// <summary>
	/// Maps each overlay object to its Collider; PopulateOverlays fills it and ClearOverlays
	/// empties it. Being static, it outlives any one instance.
	/// </summary>
	private static Dictionary<GameObject, Collider> OverlaysThisLevel = new Dictionary<GameObject, Collider> ();
	private static bool restrictedToOverlay = false;
	private static bool restrictedToTappable = false;
	public static bool usedPad = false;
	private static bool testedForExit = false;
	private static bool exitCursorIsActive = false;

	static string lookStickH = "Horizontal";
	static string lookStickV = "Vertical";
	static string walkStickH = "LookStickHorizontal";
	static string walkStickV = "LookStickVertical";
	private float wsImageBlocker = 0.0f;
	private float buttonBlocker = 0.0f;
	private bool showImage = false;
	private static bool devicePresent = false;
	private static bool isLinux = false;

	private static NCConsoleInputModule me;
	private FunctionCalls theCalls;
	private float overlayTimer = 0.0f;

	private static string[] possibleControllers = new string[] { "xbox", "xeox", "PLAYSTATION(R)3" };
	public static bool SimulateMouse = false;
	private static bool GamePadPlatform = false;
	private static bool DeactivateGamePad = false;

	/// <summary>
	/// Tags that GetAllRelevantObjectsOld and GetAllRelevantObjectsInitially use to pick
	/// interactive objects.
	/// </summary>
	private static List<string> relevantObjects = new List<string>() {
		"InteractiveObjectTag",
		"InteractiveObjectNonBlockTag",
		"DraggableTag",
		"InteractiveObjectAndWalkbehindTag",
		"ExitTag",
		"WalkbehindAndExitTag",
		"RegionAndExitTag",
		"NPCTag",
		"TappableTag",
		"NPCandWalkbehindTag"
	};

	private bool bInventory = false;
	private bool bMenu = false;
	private bool bMap = false;
	private bool bHint = false;
	private bool bSelect = false;
	private bool bInspect = false;

	private float lastMagnitude = 0.0f;

	private float recentlyTimer = 0.0f;
	public static bool usedPadThisTurn = false;
	private static bool recentlyUsedPad = false;

	private Vector3 lastNellyPos = new Vector3 ();



	void Awake ()
	{
		// Static methods such as StaticFocusToNelly act on this instance, which is the most recent
		// one to run Awake.
		me = this;
		GamePadPlatform = PersistentScript.GamePadPlatform;
		DeactivateGamePad = !PersistentScript.GamePadActivated ();
		if (!DeactivateGamePad) {
			DeactivateGamePad = true;
		}

	}

	public static void ClearOverlays ()
	{
		if (DeactivateGamePad) {
			return;
		}
		if (OverlaysThisLevel == null || (OverlaysThisLevel.Count == 0)) {
			return;
		}
		OverlaysThisLevel.Clear ();
	}


	public static bool GamePadActive ()
	{
		if (DeactivateGamePad) {
			return false;
		}
		if (!noGamePad && !noAllowedGamePad) {
			return true;
		} else {
			return false;
		}
	}

	/// <summary>
	/// Apparently Unity has some errors in NGUI-UGUI conversion. These errors result in a selected object that remains
	/// selected, i.e. the pointer is exited, but it never appears unselected. This method forces a check whether pointer is
	/// inside that object, while the pointer is moved away, and consequently the object is indeed deselected.
	/// The method has no effect unless the pad has been used.
	/// </summary>
	public static void ClearPointerMess ()
	{
		// Raycasts all event-system targets under the mouse position and sends OnPointerExit to
		// the Button or Toggle that was hit. When the hit object has neither, it tries its parent
		// instead, since child objects tend to carry the colliders.
		if (!usedPad) {
			return;
		}

		PointerEventData pointer = new PointerEventData (EventSystem.current);
		Vector3 ps = Input.mousePosition;
		pointer.position = ps;
			
		List<RaycastResult> results = new List<RaycastResult> ();

		EventSystem.current.RaycastAll (pointer, results);
		if (results.Count > 0) {
			foreach (RaycastResult result in results) {
				GameObject oneResult = result.gameObject;
				Button b = oneResult.GetComponent<Button> ();
				if (b) {
					b.OnPointerExit (pointer);
				} else {
					Toggle t = oneResult.GetComponent<Toggle> ();
					if (t) {
						t.OnPointerExit (pointer);
					} else {
						//check if this is a child, since they usually have colliders, not buttons
						oneResult = oneResult.transform.parent.gameObject;
						b = oneResult.GetComponent<Button> ();
						if (b) {
							b.OnPointerExit (pointer);
						} else {
							t = oneResult.GetComponent<Toggle> ();
							if (t) {
								t.OnPointerExit (pointer);
							}
						}
					}
				}
			}
		}
		return;
	}


	public Vector3 GetObjectsCenter (GameObject te)
	{
		// Only the x and y of the ExitVector shift the result, and z stays as found. For example,
		// ExitVector (1,2,5) and a collider centre (3,0,10) give (4,2,10).
		Vector3 offset = Vector3zero;
		Vector3 fc = Vector3zero;
		if (te) {
			ObjectInteractive oi = te.GetComponent<ObjectInteractive> ();
			if (oi) {
				Vector3 ofc = oi.ExitVector;
				if (ofc != Vector3zero) {
					offset.x = ofc.x;
					offset.y = ofc.y;
				}
			}
			Collider co = te.GetComponent<Collider> ();
			// Sources are tried in order: Collider, Collider2D, Renderer, SpriteRenderer, and each
			// is used only when it is enabled. If none qualifies, the result is just the offset,
			// or zero when the object is null.
			if (co != null && co.enabled) {	//Prefer to draw on colliders
				fc = co.bounds.center;
			} else { //No collider, try to find a spriterenderer, meshrenderer, or a collider2d
				Collider2D co2 = te.GetComponent<Collider2D> ();
				if (co2 != null && co2.enabled) {   //Prefer to draw on colliders
					fc = co2.bounds.center;
				} else { //No collider, try to find a spriterenderer, meshrenderer, 
					Renderer rend = te.GetComponent<Renderer> ();
					if (rend != null && rend.enabled) {
						fc = rend.bounds.center;
					} else {
						SpriteRenderer srend = te.GetComponent<SpriteRenderer> ();
						if (srend != null && srend.enabled) {
							fc = srend.bounds.center;
						}
					}
				}
			}

		}
		fc += offset;
		return fc;
	}

	/// <summary>
	/// Same search as GetObjectsCenter, but renderers are tried before colliders and no ExitVector
	/// offset is added.
	/// </summary>
	public Vector3 GetObjectsCenterOld (GameObject te)
	{
		Vector3 fc = Vector3zero;
		if (te) {
			Renderer rend = te.GetComponent<Renderer> ();
			if (rend != null && rend.enabled) {
				fc = rend.bounds.center;
			} else {
				SpriteRenderer srend = te.GetComponent<SpriteRenderer> ();
				if (srend != null && srend.enabled) {
					fc = srend.bounds.center;
				} else {
					Collider co = te.GetComponent<Collider> ();
					if (co != null && co.enabled) {
						fc = co.bounds.center;
					} else {
						Collider2D co2 = te.GetComponent<Collider2D> ();
						if (co2 != null && co2.enabled) {
							fc = co2.bounds.center;
						}
					}
				}
			}

		}
		return fc;
	}

	/// <summary>
	/// Does nothing until some instance has run Awake and set me.
	/// </summary>
	public static void StaticFocusToNelly ()
	{
		if (me) {
			me.FocusToNelly ();
		}
	}

	public void FocusToNelly ()
	{
		if (DeactivateGamePad) {
			return;
		}
		// Returning focus to the character also clears the exit selection state, so the next exit
		// test starts over.
		testedForExit = false; //back to nelly, reset exit stuff
		if (ExitSelectionImage)
			ExitSelectionImage.enabled = false;
		exitCursorIsActive = false;


		currentFocus = nellyFocus;
		lastObject = null;
		// The RawImage is looked up lazily the first time it is needed and then reused.
		if (!WorldSelectionImage && WorldSelectionObject) {
			GameObject go = WorldSelectionObject.gameObject;
			if (go) {
				WorldSelectionImage = go.GetComponent<RawImage> ();
			}
		}
		if (WorldSelectionImage) {
			WorldSelectionImage.enabled = false;
		}
		showImage = false;
	}

	void OnDisable ()
	{
		ClearOverlays ();
	}

	private void PopulateOverlays ()
	{
		if (DeactivateGamePad) {
			return;
		}
		GameObject[] all = (GameObject[])Object.FindObjectsOfType (typeof(GameObject));
		foreach (GameObject o in all) {
			string tag = o.tag;
			if (tag.Equals ("MinigameBackground") || tag.Equals ("RegionTag") || tag.Equals ("GamePadOverlay")) {
				Collider c = o.GetComponent<Collider> ();
				if (c) {
					// Dictionary.Add throws when the key already exists, so the dictionary has to
					// be cleared before it is filled again with the same objects.
					OverlaysThisLevel.Add (o, c);
				}
			}
		}
	}

	/// <summary>
	/// Returns the first active overlay whose collider bounds hold the character's position in x
	/// and y, ignoring z. For a collider centred at (0,0) with size (4,2), x must lie strictly
	/// inside (-2,2) and y inside (-1,1). Points on an edge do not count. When several overlays
	/// match, dictionary order decides.
	/// </summary>
	private GameObject IsWithinBoundsOfOverlay ()
	{
		if (DeactivateGamePad) {
			return null;
		}
		if (OverlaysThisLevel.Count == 0) {
			return null;
		}
		if (!nellyTransform) {
			return null;
		}

		Vector3 np = nellyTransform.position;
		// Stores the position that was tested, so the last checked position can be read later.
		lastNellyPos = np;
		Dictionary<GameObject, Collider>.KeyCollection thisLevelKeys = OverlaysThisLevel.Keys;

		foreach (GameObject o in thisLevelKeys) {
			if (o.activeSelf) {
				Collider c = OverlaysThisLevel [o];
				if (c != null && c.enabled) {
					Bounds cb = c.bounds;
					Vector3 cs = cb.size;
					float pad = cs.x / 2.0f;
					Vector3 cc = cb.center;
					if (np.x > cc.x - pad && np.x < cc.x + pad) {
						cs = cb.size;
						pad = cs.y / 2.0f;
						if (np.y > cc.y - pad && np.y < cc.y + pad) {
							return o;
						}
					}
				}
			}
		}
		return null;
	}



	/// <summary>
	/// Tests the centre of ob's collider rather than the character, using x and y containment as in
	/// the overload above. It also requires ob's near z face (centre z minus half the depth) to be
	/// greater than the overlay's near z face. It returns false when ob has no Collider.
	/// </summary>
	private bool IsWithinBoundsOfOverlay (GameObject ob)
	{
		if (DeactivateGamePad) {
			return false;
		}
		if (OverlaysThisLevel.Count == 0) {
			return false;
		}
		if (!nellyTransform) {
			return false;
		}

		Collider myCollider = ob.GetComponent<Collider> ();
		if (myCollider == null) {
			return false;
		}
		Bounds myBounds = myCollider.bounds;
		Vector3 cc = myBounds.center;
		float cz = cc.z;

		Vector3 cs = myBounds.size;
		float zMin = cz - (cs.z / 2.0f);

		Dictionary<GameObject, Collider>.KeyCollection thisLevelKeys = OverlaysThisLevel.Keys;

		foreach (GameObject o in thisLevelKeys) {
			if (o.activeSelf) {
				Collider c = OverlaysThisLevel [o];
				if (c != null && c.enabled) {
					Bounds cb = c.bounds;
					Vector3 ccb = cb.center;
					Vector3 cbs = cb.size;
					float pad = cbs.x / 2.0f;
					if (cc.x > ccb.x - pad && cc.x < ccb.x + pad) {
						pad = cbs.y / 2.0f;
						if (cc.y > ccb.y - pad && cc.y < ccb.y + pad) {
							float zLimit = ccb.z - (cbs.z / 2.0f);
							if (zMin > zLimit) {
								return true;
							}
						}
					}
				}
			}
		}
		return false;
	}

	public static List<GameObject> GetAllRelevantObjectsOld ()
	{
		GameObject[] all = (GameObject[])Object.FindObjectsOfType (typeof(GameObject));
		List<GameObject> buttonObjects = new List<GameObject> ();
		foreach (GameObject o in all) {
			string thisTag = o.tag;
			// Skips objects whose name contains "Placeholder", even when their tag is on the list.
			if (relevantObjects.Contains (thisTag) && !o.name.Contains ("Placeholder")) {
				buttonObjects.Add (o);
			}
		}
		return buttonObjects;
	}

	public static List<GameObject> GetAllRelevantObjectsInitially ()
	{
		List<GameObject> result = new List<GameObject> ();
		List<string> tags = relevantObjects;
		foreach (string s in tags) {
			if (!string.IsNullOrEmpty (s)) {
				// FindGameObjectsWithTag returns only active objects, and it throws if a tag is
				// not defined in the project. Each object has one tag, so no object is added
				// twice.
				GameObject[] a = GameObject.FindGameObjectsWithTag (s);
				if (a != null && a.Length > 0) {
					result.AddRange (a);
				}
			}
		}
		return result;
	}
	/// <summary>
	/// Picks out objects by component instead of tag: every active object outside the "UI" layer
	/// that has a Selectable.
	/// </summary>
	public static List<GameObject> GetAllRelevantObjects ()
	{
		List<GameObject> result = new List<GameObject> ();
		GameObject[] all = Object.FindObjectsOfType<GameObject> ();
		int p = LayerMask.NameToLayer("UI");
		foreach (GameObject o in all) {
			if (o.activeInHierarchy && (o.layer != p)) {
				Selectable sel = o.GetComponent<Selectable> ();
				if (sel) {
					result.Add (o);
				}
			}
		}
		return result;
	}

	public static void RestrictToTappable ()
	{
		if (DeactivateGamePad) {
			return;
		}
		if (noGamePad || noAllowedGamePad) {
			return;
		}
		// Disables the Selectable of every candidate that is not tagged TappableTag and enables
		// the tappable ones, leaving only those choosable. The overlay restriction flag is cleared
		// because this mode replaces it.
		List<GameObject> buttonObjects = GetAllRelevantObjects ();
		restrictedToOverlay = false;
		foreach (GameObject o in buttonObjects) {
			if (!o.CompareTag ("TappableTag")) {
				Selectable b = o.GetComponent<Selectable> ();
				if (b) {
					b.enabled = false;
				}
			} else {
				Selectable b = o.GetComponent<Selectable> ();
				if (b && !b.enabled) {
					b.enabled = true;
				}
			}
		}
		restrictedToTappable = true;
		return;
	}

	/// <summary>
	/// Disables every candidate Selectable and hides the pull-tab layer. Unresticted undoes both.
	/// </summary>
	public static void RestrictToOverlay ()
	{
		List<GameObject> buttonObjects = GetAllRelevantObjects ();
		foreach (GameObject o in buttonObjects) {
			Selectable b = o.GetComponent<Selectable> ();
			if (b) {
				b.enabled = false;
			}
		}
		NCGUI.DeactivatePullTabLayer ();

	}


	public static void Unresticted ()
	{
		restrictedToTappable = false;
		restrictedToOverlay = false;
		List<GameObject> buttonObjects = GetAllRelevantObjects ();
		foreach (GameObject o in buttonObjects) {
			Selectable b = o.GetComponent<Selectable> ();
			if (b) {
				b.enabled = true;
			}
		}
		// The pull-tab layer is restored in every loaded level except 0 and 29.
		if ((PersistentScript.GetLoadedLevel () != 0) && (PersistentScript.GetLoadedLevel () != 29)) {
			NCGUI.ActivatePullTabLayer ();
		}
		return;
	}

	public static bool RecentlyUsedPad ()
	{
		return NCConsoleInputModule.recentlyUsedPad;
	}

	public static void SetRecentlyUsedPad (bool value)
	{
		NCConsoleInputModule.recentlyUsedPad = value;
	}

	/// <summary>
	/// Both gamepad flags must be false and the platform must be marked as a gamepad platform.
	/// </summary>
	public static bool JoysticksFound ()
	{
		if (DeactivateGamePad) {
			return false;
		}
		if (!PersistentScript.GamePadPlatform) {
			return false;
		}
		if (!noGamePad && !noAllowedGamePad) {
			return true;
		}
		if (noGamePad || noAllowedGamePad) {
			if (!noGamePad && !noAllowedGamePad) {
				return true;
			} else {
				return false;
			}
		}
		return false;
	}

	public static bool GetSelectButton ()
	{
		if (DeactivateGamePad) {
			return false;
		}
		return false;
	}

	public static bool GetInspectButton ()
	{
		if (DeactivateGamePad) {
			return false;
		}
		return false;
	}

	public static float GetLookStickVertical ()
	{
		if (DeactivateGamePad) {
			return 0.0f;
		}
		return 0.0f;
	}

	public static float GetLookStickHorizontal ()
	{
		if (DeactivateGamePad) {
			return 0.0f;
		}
		return 0.0f;
	}
}
