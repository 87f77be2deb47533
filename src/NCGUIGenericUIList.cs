/*
 * Builds a scrollable Unity UI list by cloning a hidden template element for each entry, then
 * records clicks so callers can poll and consume them. It also moves a highlighted selection with
 * arrow keys and gamepad sticks and buttons. Callers fill the list with Add, usually after Clear.
 * Elements call back into ButtonClicked, ReportSelect and ElementHovered, and callers check
 * PickHappened before ConsumeLastPick or ConsumeLastPickString. Scrolling moves only target
 * values; Update eases the current values toward them each frame and writes them into the
 * ScrollRect when they change or when the static justDoIt flag, shared by every instance, forces a
 * write. Hover filtering is spread across frames at ten elements per Update.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.EventSystems;


public class NCGUIGenericUIList : MonoBehaviour
{
	/// <summary>
	/// Template that Add clones; Start hides it, and its parent becomes the parent of every clone.
	/// </summary>
	public GameObject PrototypicalElement;
	/// <summary>
	/// Active-element count above which the scroll objects are shown; zero or less turns off the
	/// count test and leaves only the content-overflow test.
	/// </summary>
	public int ScrollActivationThreshold;
	/// <summary>
	/// Set by UpdateScrollObjectActivation; Update only runs the left/right arrow logic while it is
	/// true.
	/// </summary>
	bool scrollingActive;

	public GameObject [] ScrollObjects;
	public ScrollRect ScrollRegion;
	public Text OutputSelected;
	public bool SeparateHighlighting = false;
	public bool SurroundingImageEnabled;
	public InputField FillOutInputOnSelect;
	/// <summary>
	/// Marks this list as the inventory list: overflow is not measured, scroll objects are not
	/// toggled, and key selection follows invIsActive.
	/// </summary>
	public bool isInv;
	/// <summary>
	/// When isInv is set and a panel was found, Update copies the panel's Locked flag into this
	/// every frame.
	/// </summary>
	public bool invIsActive = false;
	NCGUIPullTabPanel theInventoryPanel;
	public GameObject theInventoryPanelsObject;
	public bool DeactivateElementSelectionWhenGamePadActive = false;
	bool goLeftInInventory = false;
	/// <summary>
	/// Static, so it is shared by all lists; any instance that sets it forces the next Update of
	/// every instance to write its scroll position even if unchanged.
	/// </summary>
	static bool justDoIt = false;
	public bool StartAtBottom = false;
	/// <summary>
	/// Time.time plus 0.2 s, set on enable; ButtonClicked ignores clicks until this passes, so a
	/// click that opened the list does not also pick an entry.
	/// </summary>
	float ClickGraceTime;
	float LastAddTimeGrace;

	/// <summary>
	/// Number of added elements minus those hidden by filtering; it drives scroll activation,
	/// ScrollVertical and UpdateSpacing.
	/// </summary>
	int iActiveElements;

	/// <summary>
	/// Elements in the order they were added; list positions are used for keyboard and gamepad
	/// movement.
	/// </summary>
	List<NCGUIGenericUIListElement> SpawnedElements = new List<NCGUIGenericUIListElement>();
	/// <summary>
	/// Pick state set by ButtonClicked; only the latest pick is kept until a Consume call clears
	/// the flag.
	/// </summary>
	protected bool bPickClicked = false;
	int lastPicked;
	string lastPickedString = string.Empty;
	PointerEventData.InputButton lastPickedWithButton;
	string lastHovered;

	/// <summary>
	/// Normalized 0..1 positions. Targets are moved by the scroll methods, and the current values
	/// ease toward them in Update.
	/// </summary>
	float horizontalScrollTarget;
	float horizontalScrollCurrent;
	float verticalScrollTarget;
	float verticalScrollCurrent;

	/// <summary>
	/// Edge flags: keys and pad buttons act on release, so holding one fires once.
	/// </summary>
	bool gamePadPressedS = false;
	bool gamePadPressedI = false;

	/// <summary>
	/// Stick "keys" arm on the first frame past 0.5 and fire on the next. gpUpKey is shared by
	/// stick-up and stick-left, and gpDownKey by stick-down and stick-right.
	/// </summary>
	bool gpUpKey = false;
	bool gpDownKey = false;
	bool ReturnKey = false;
	bool UpKey = false;
	bool DownKey = false;
	bool LeftKey = false;
	bool RightKey = false;
	float scrollRepeat;
	/// <summary>
	/// After one stick axis fires, the other axis is ignored until the first stick returns within
	/// 0.1 of centre.
	/// </summary>
	bool didSomethingVertical = false;
	bool didSomethingHorizontal = false;
	/// <summary>
	/// Seconds, counted down in unscaled time, before a held stick can fire again; recentring the
	/// stick zeroes it.
	/// </summary>
	float gpVertCooldown = 1.0f;
	float gpHorizCooldown = 1.0f;

	public bool activateLastObject = false;
	bool switchedBack = false;

	NCGUIGenericUIListElement lastSelected = null;
	/// <summary>
	/// Starts at -1, so the first joystick ReportSelect with a larger id scrolls down.
	/// </summary>
	int lastSelectedIndex = -1;

	bool filtering = false;
	string filterString;
	/// <summary>
	/// Index of the next element the filter pass will test.
	/// </summary>
	int filterScan;

	/// <summary>
	/// Multiplied by unscaled delta time to give the lerp fraction; at 60 fps, 6 × 0.0167 ≈ 0.1, so
	/// each frame closes about a tenth of the gap.
	/// </summary>
	public float ScrollRate = 6;

	/// <summary>
	/// -1000 lies outside 0..1, so the next Update always sees a change and writes the position.
	/// </summary>
	float lastHorizontalScrollCurrent = -1000;
	float lastVerticalScrollCurrent = -1000;

	public bool UseKeySelectionOfElements;
	bool bKeySelectionActive = false;
	/// <summary>
	/// Element that keyboard and pad movement start from; it is set to the first element added.
	/// </summary>
	NCGUIGenericUIListElement selectedElement = null;
	public Color SelectionColor;
	/// <summary>
	/// Colour the highlighted element had before SelectionColor was applied, restored when the
	/// highlight moves.
	/// </summary>
	Color oldSelectionColor;

	public VerticalLayoutGroup spacingPlacer;

	// Use this for initialization
	void Start ()
	{
		// Without a template nothing can be cloned, so the object removes itself; Unity defers
		// Destroy, so the rest of Start still runs.
		if (PrototypicalElement)
		{
			PrototypicalElement.SetActive(false);
		}
		else
		{
			Destroy(this.gameObject);
		}

		// A normalized vertical position of 1 is the top edge of ScrollRect content; targets are
		// matched so the easing does not move it away.
		if (StartAtBottom)
		{
			ScrollRegion.verticalNormalizedPosition = 1;
			verticalScrollTarget = 1;
			verticalScrollCurrent = 1;

			lastVerticalScrollCurrent = -1000;
		}

		// The inventory list finds its panel and asks Update to snap the horizontal scroll to the
		// left end.
		if (isInv && theInventoryPanelsObject)
		{
			theInventoryPanel = theInventoryPanelsObject.GetComponent<NCGUIPullTabPanel>();
			justDoIt = true;
			GoLeftInInventory();
			ScrollRegion.horizontalNormalizedPosition = 0;
			horizontalScrollTarget = 0;
		}
	}

	private void OnEnable()
	{
		if (StartAtBottom)
		{
			// Only resets when the position has moved, so re-enabling an already-placed list does
			// not force a write.
			if (ScrollRegion.verticalNormalizedPosition != 1)
			{
				ScrollRegion.verticalNormalizedPosition = 1;
				verticalScrollTarget = 1;
				verticalScrollCurrent = 1;

				lastVerticalScrollCurrent = -1000;
			}
		}

		// Checks now and again 0.3 s later, after layout has had frames to resize the content.
		UpdateScrollObjectActivation();
		Invoke("UpdateScrollObjectActivation", 0.3f);

		ClickGraceTime = Time.time + 0.2f;

		if (OutputSelected)
		{
			OutputSelected.text = string.Empty;
			OutputSelected.SetAllDirty();
		}

		if (FillOutInputOnSelect)
			FillOutInputOnSelect.text = string.Empty;

		// The highlight is dropped, so the next key or pad input highlights the current element
		// again instead of moving it.
		bKeySelectionActive = false;
		if (NCConsoleInputModule.GamePadActive() && NCConsoleInputModule.RecentlyUsedPad())
		{
			NCConsoleInputModule.ClearPointerMess();
		}
		justDoIt = true;
	}

	private void OnDisable()
	{
		if (OutputSelected)
		{
			OutputSelected.text = string.Empty;
			OutputSelected.SetAllDirty();
		}

		if (FillOutInputOnSelect)
			FillOutInputOnSelect.text = string.Empty;

		bKeySelectionActive = false;
		justDoIt = true;
	}

	internal void Clear()
	{
		// Elements may already have been destroyed elsewhere; Unity's null test skips those.
		foreach (NCGUIGenericUIListElement element in SpawnedElements)
		{
			if (element)
			{
				Destroy(element.gameObject);
			}
		}
		SpawnedElements.Clear();
		iActiveElements = 0;
		filterScan = 0;

		if (OutputSelected)
		{
			OutputSelected.text = string.Empty;
			OutputSelected.SetAllDirty();
		}

		if (FillOutInputOnSelect)
			FillOutInputOnSelect.text = string.Empty;

		bPickClicked = false;

		lastSelected = null;

		if (ScrollRegion)
		{
			// Targets are synced to the region's actual position so easing does not animate away
			// from where the list already sits.
			verticalScrollTarget = ScrollRegion.verticalNormalizedPosition;
			verticalScrollCurrent = verticalScrollTarget;
			lastVerticalScrollCurrent = -1000;

			horizontalScrollTarget = ScrollRegion.horizontalNormalizedPosition;
			horizontalScrollCurrent = horizontalScrollTarget;
			lastHorizontalScrollCurrent = -1000;

			justDoIt = true;
		}

		if (StartAtBottom)
		{
			if (ScrollRegion.verticalNormalizedPosition != 1)
			{
				ScrollRegion.verticalNormalizedPosition = 1;
				verticalScrollTarget = 1;
				verticalScrollCurrent = 1;

				lastVerticalScrollCurrent = -1000;
			}
		}

		// Scroll objects are hidden until Add re-runs UpdateScrollObjectActivation.
		if (ScrollObjects != null)
		{
			foreach (GameObject scrollObject in ScrollObjects)
			{
				if (scrollObject)
				{
					scrollObject.SetActive(false);
				}
			}
		}
	}

	/// <summary>
	/// The id is stored as ClickedIndex and returned by picks and select callbacks. ReportSelect
	/// also compares it with list positions, so ids usually match the insertion order.
	/// </summary>
	internal void Add(string text, int id, Texture2D tex = null, bool inventory = false)
	{
		GameObject newElement = (GameObject)GameObject.Instantiate(PrototypicalElement);
		newElement.SetActive(true);
		Text newText = newElement.GetComponent<Text>();
		if (newText == null)
			newText = newElement.GetComponentInChildren<Text>();
		// Parenting to the template's parent puts each clone in the same layout group, after the
		// earlier clones.
		newElement.transform.SetParent(PrototypicalElement.transform.parent);
		newElement.transform.localScale = PrototypicalElement.transform.localScale;

		if (newText)
		{
			newText.text = text;
			newText.SetAllDirty();
		}

		NCGUIGenericUIListElement elementScript = newElement.GetComponent<NCGUIGenericUIListElement>();
		if (!elementScript)
			elementScript = newElement.AddComponent<NCGUIGenericUIListElement>();
		elementScript.HoverString = text;
		elementScript.parent = this;
		elementScript.ClickedIndex = id;
		elementScript.PartOfInventory = inventory;

		if (tex)
		{
			Image newImage = newElement.GetComponent<Image>();
			if (newImage)
			{
				// The sprite covers the whole texture with a centred pivot; the layout element is
				// then sized to the texture's pixel size.
				Sprite imageSprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
				LayoutElement iconner = elementScript.GetComponent<LayoutElement>();
				if (iconner)
				{
					iconner.minWidth = tex.width;
					iconner.minHeight = tex.height;
					iconner.preferredWidth = tex.width;
					iconner.preferredHeight = tex.height;
				}
				newImage.sprite = imageSprite;
			}
		}

		// With a gamepad connected, clones are made non-interactable so UI navigation does not
		// select them, and this script's key selection is used instead.
		if (DeactivateElementSelectionWhenGamePadActive && NCConsoleInputModule.JoysticksFound())
		{
			Selectable selectElem = elementScript.GetComponent<Selectable>();
			if (selectElem)
			{
				selectElem.interactable = false;
			}
		}

		SpawnedElements.Add(elementScript);
		// The first element added becomes the starting point for key selection.
		if (SpawnedElements.Count == 1)
		{
			selectedElement = SpawnedElements[0];
		}
		iActiveElements++;

		UpdateScrollObjectActivation();

		// The delayed re-check is skipped for inventory lists, which never toggle scroll objects.
		if (!isInv)
		{
			Invoke("UpdateScrollObjectActivation", 0.3f);
		}

		UpdateSpacing();
		justDoIt = true;
	}

	void UpdateScrollObjectActivation()
	{
		// Set when the content rect is wider or taller than the ScrollRect's own rect, meaning the
		// content overflows.
		bool heightChangeTrigger = false;

		if (!ScrollRegion)
		{
			return;
		}

		RectTransform viewRect = ScrollRegion.gameObject.GetComponent<RectTransform>();
		RectTransform content = ScrollRegion.content;
		if (viewRect != null && content != null)
		{
			if (!isInv)
			{
				// compare width and height between mask and content
				if (content.rect.width > viewRect.rect.width)
				{
					heightChangeTrigger = true;
				}
				if (content.rect.height > viewRect.rect.height)
				{
					heightChangeTrigger = true;
				}
			}
		}

		if (ScrollObjects != null)
		{
			// If the threshold is zero or less and nothing overflows, scrollingActive keeps its
			// previous value. Example: with a threshold of 5, six active elements turn scrolling
			// on.
			if (ScrollActivationThreshold > 0 || heightChangeTrigger)
			{
				scrollingActive = false;
				if ((iActiveElements > ScrollActivationThreshold) || heightChangeTrigger)
				{
					scrollingActive = true;
				}

				if (!isInv)
				{
					foreach (GameObject scroll in ScrollObjects)
					{
						if (scroll)
						{
							scroll.SetActive(scrollingActive);
						}
					}
				}
			}
		}

		justDoIt = true;
	}

	public bool PickHappened
	{
		get
		{
			return bPickClicked;
		}
	}
	public PointerEventData.InputButton LastPickButton()
	{
		return lastPickedWithButton;
	}
	/// <summary>
	/// Clears the pick flag, so PickHappened is false until the next click.
	/// </summary>
	internal int ConsumeLastPick()
	{
		bPickClicked = false;
		return lastPicked;
	}

	internal string ConsumeLastPickString()
	{
		bPickClicked = false;
		justDoIt = true;
		return lastPickedString;
	}

	internal void ButtonClicked(int id, string sr, PointerEventData.InputButton ib)
	{
		// Clicks during the 0.2 s after enabling are dropped entirely, not queued.
		if (!OutOfGracePeriod)
			return;

		bPickClicked = true;
		lastPicked = id;

		lastPickedString = sr;
		lastPickedWithButton = ib;
		justDoIt = true;
	}

	internal void ElementHovered(string hs)
	{
		lastHovered = hs;
	}

	public string getLastHovered
	{
		get
		{
			return lastHovered;
		}
	}

	/// <summary>
	/// Also drops the key highlight, so the next input re-highlights instead of moving.
	/// </summary>
	internal void ClearHover()
	{
		lastHovered = string.Empty;
		bKeySelectionActive = false;
	}

	/// <summary>
	/// Fixed step ratio used for every key, stick and selection scroll.
	/// </summary>
	private float GetScrollValue(int noOfItems = 0)
	{
		return 0.66666f;
	}
	public void ScrollHorizontal(float elementRatio)
	{
		if (ScrollRegion)
		{
			if (!ScrollRegion.content)
			{
				return;
			}

			// Lists of fewer than seven elements never scroll horizontally.
			int noOfItems = SpawnedElements.Count;
			if (noOfItems < 7)
			{
				return;
			}

			float result = 0;
			// With exactly seven elements, any step jumps a full length and is then clamped to one
			// end, which also avoids dividing by zero below.
			if (noOfItems == 7)
			{
				if (elementRatio > 0)
				{
					result = 1.0f;
				}
				else
				{
					result = -1.0f;
				}
			}
			else
			{
				// The step shrinks as elements are added; with 10 elements, 0.66666 × 1.5 / 3 ≈
				// 0.333.
				result = elementRatio * (1.5f / (noOfItems - 7));
			}

			horizontalScrollTarget += result;
			if (horizontalScrollTarget < 0)
			{
				horizontalScrollTarget = 0;
			}
			else if (horizontalScrollTarget > 1)
			{
				horizontalScrollTarget = 1;
			}
		}
	}

	public void ScrollVertical(float elementRatio)
	{
		if (ScrollRegion)
		{
			if (!ScrollRegion.content)
			{
				return;
			}
			int noOfItems = SpawnedElements.Count;
			if (noOfItems < 7)
			{
				return;
			}
			// Uses the filtered count, so a list that filters down below seven stops scrolling
			// vertically. Example: 13 active elements give 0.66666 × 1.5 / 6 ≈ 0.167 per step.
			if (iActiveElements < 7)
			{
				return;
			}

			float result = 0;
			if (iActiveElements == 7)
			{
				if (elementRatio > 0)
				{
					result = 1.0f;
				}
				else
				{
					result = -1.0f;
				}
			}
			else
			{
				result = elementRatio * (1.5f / (iActiveElements - 7));
			}

			verticalScrollTarget += result;
			if (verticalScrollTarget < 0)
			{
				verticalScrollTarget = 0;
			}
			else if (verticalScrollTarget > 1)
			{
				verticalScrollTarget = 1;
			}
		}
	}

	// Update is called once per frame
	void Update()
	{
		// While a hover magnitude is set, it is used as the scroll ratio every 0.08 s of unscaled
		// time.
		if (fhoverscroll != 0 && NCGUI.bUsePickerFrame == false)
		{
			scrollRepeat += Time.unscaledDeltaTime;
			if (scrollRepeat > 0.08f)
			{
				scrollRepeat = 0;
				ScrollHorizontal(fhoverscroll);
			}
		}

		// One-shot: hands the first spawned element to the EventSystem and then clears the
		// request.
		if (StartAtBottom && activateLastObject && SpawnedElements.Count > 0)
		{
			activateLastObject = false;
			EventSystem.current.SetSelectedGameObject(SpawnedElements[0].gameObject);
		}

		if (isInv && theInventoryPanel)
		{
			invIsActive = theInventoryPanel.Locked;
		}

		if (UseKeySelectionOfElements)
		{
			// Because && binds tighter than ||, this reads: a non-inventory list while no
			// inventory is active, or an active inventory list with no overlay open.
			if (!isInv && !invIsActive || isInv && invIsActive && !NCGUI.isAnyOverlayActive())
			{
				if (selectedElement != null)
				{
					bool reportPick = false;
					bool reportInspect = false;
					int iMoveSelection = 0;

					// Each released key adds -1 (Up, Left) or +1 (Down, Right); the moves are
					// summed and applied once below.
					if (Input.GetKey(KeyCode.UpArrow))
					{
						if (!UpKey)
						{
							UpKey = true;
						}
					}
					else
					{
						if (UpKey)
						{
							iMoveSelection--;
							UpKey = false;
						}
					}
					if (Input.GetKey(KeyCode.DownArrow))
					{
						if (!DownKey)
						{
							DownKey = true;
						}
					}
					else
					{
						if (DownKey)
						{
							iMoveSelection++;
							DownKey = false;
						}
					}
					if (Input.GetKey(KeyCode.LeftArrow))
					{
						if (!LeftKey)
						{
							LeftKey = true;
						}
					}
					else
					{
						if (LeftKey)
						{
							iMoveSelection--;
							LeftKey = false;
							// These scroll tests use the index from before the move: Left scrolls
							// back unless the selection is within the last five, and Right scrolls
							// once past index 4.
							if (SpawnedElements.Count > 7 && SpawnedElements.IndexOf(selectedElement) < SpawnedElements.Count - 5)
							{
								ScrollHorizontal(-GetScrollValue());
							}
						}
					}
					if (Input.GetKey(KeyCode.RightArrow))
					{
						if (!RightKey)
						{
							RightKey = true;
						}
					}
					else
					{
						if (RightKey)
						{
							iMoveSelection++;
							RightKey = false;
							if (SpawnedElements.Count > 7 && SpawnedElements.IndexOf(selectedElement) > 4)
							{
								ScrollHorizontal(GetScrollValue());
							}
						}
					}
					if (Input.GetKey(KeyCode.Return))
					{
						if (ReturnKey == false)
						{
							ReturnKey = true;
						}
					}
					else
					{
						if (ReturnKey)
						{
							reportPick = true;
							ReturnKey = false;
						}
					}

					// Checks while Escape is held, not on release, and finds the panel by object
					// name.
					if (isInv && Input.GetKey(KeyCode.Escape))
					{
						GameObject go = GameObject.Find("PullPanelBottom");
						if (go)
						{
							NCGUIPullTabPanel panel = go.GetComponent<NCGUIPullTabPanel>();
							if (panel)
							{
								panel.HideInventory();
							}
						}
						
					}


					if (NCConsoleInputModule.GamePadActive())
					{
						if (NCConsoleInputModule.GetSelectButton())
						{
							if (!gamePadPressedS)
							{
								gamePadPressedS = true;
							}
						}
						else
						{
							if (gamePadPressedS)
							{
								// Pad input hides the mouse cursor.
								Cursor.visible = false;
								reportPick = true;
								gamePadPressedS = false;
							}
						}
						if (NCConsoleInputModule.GetInspectButton())
						{
							if (!gamePadPressedI)
							{
								gamePadPressedI = true;
							}
						}
						else
						{
							if (gamePadPressedI)
							{
								Cursor.visible = false;
								reportInspect = true;
								gamePadPressedI = false;
							}
						}

						if (!didSomethingHorizontal)
						{
							float gpvertical = NCConsoleInputModule.GetLookStickVertical();
							if (System.Math.Abs(gpvertical) <= 0.1f)
							{
								// A centred stick resets the cooldown and releases the block on
								// the other axis.
								gpVertCooldown = 0;
								didSomethingVertical = false;
							}
							if (gpVertCooldown <= 0)
							{
								if (gpvertical > 0.5f)
								{
									if (gpUpKey == false)
									{
										gpUpKey = true;
									}
									else if (gpUpKey == true)
									{
										iMoveSelection--;
										gpUpKey = false;
										gpVertCooldown = 1.0f;
										Cursor.visible = false;

										if (SpawnedElements.Count > 7 && SpawnedElements.IndexOf(selectedElement) < SpawnedElements.Count - 3)
										{
											ScrollHorizontal(-GetScrollValue());
										}
										didSomethingVertical = true;
										NCConsoleInputModule.ClearPointerMess();
									}
								}
								else if (gpvertical < -0.5f)
								{
									if (gpDownKey == false)
									{
										gpDownKey = true;
									}
									else if (gpDownKey == true)
									{
										iMoveSelection++;
										gpDownKey = false;
										gpVertCooldown = 1.0f;
										Cursor.visible = false;

										if (SpawnedElements.Count > 7 && SpawnedElements.IndexOf(selectedElement) > 2)
										{
											ScrollHorizontal(GetScrollValue());
										}
										didSomethingVertical = true;
										NCConsoleInputModule.ClearPointerMess();
									}
								}
							}
							else
							{
								// Cooldown only counts down while the stick stays off centre.
								gpVertCooldown -= Time.unscaledDeltaTime;
							}
						}
						if (!didSomethingVertical)
						{
							float gphorizontal = NCConsoleInputModule.GetLookStickHorizontal();
							if (System.Math.Abs(gphorizontal) <= 0.1f)
							{
								gpHorizCooldown = 0;
								didSomethingHorizontal = false;
							}
							if (gpHorizCooldown <= 0)
							{
								if (gphorizontal < -0.5f)
								{
									if (gpUpKey == false)
									{
										gpUpKey = true;
									}
									else if (gpUpKey == true)
									{
										iMoveSelection--;
										gpUpKey = false;
										gpHorizCooldown = 1.0f;
										Cursor.visible = false;

										if (SpawnedElements.Count > 7 && SpawnedElements.IndexOf(selectedElement) < SpawnedElements.Count - 3)
										{
											ScrollHorizontal(-GetScrollValue());
										}
										didSomethingHorizontal = true;
										NCConsoleInputModule.ClearPointerMess();
									}
								}
								else if (gphorizontal > 0.5f)
								{
									if (gpDownKey == false)
									{
										gpDownKey = true;
									}
									else if (gpDownKey == true)
									{
										iMoveSelection++;
										gpDownKey = false;
										gpHorizCooldown = 1.0f;
										Cursor.visible = false;

										if (SpawnedElements.Count > 7 && SpawnedElements.IndexOf(selectedElement) > 2)
										{
											ScrollHorizontal(GetScrollValue());
										}
										didSomethingHorizontal = true;
										NCConsoleInputModule.ClearPointerMess();
									}
								}
							}
							else
							{
								gpHorizCooldown -= Time.unscaledDeltaTime;
							}
						}
					}

					// When no highlight is showing, the first input only highlights the current
					// element and does not move or pick.
					if ((reportPick == true || reportInspect == true || iMoveSelection != 0))
					{
						if (bKeySelectionActive)
						{
							if(reportPick)
							{
								ButtonClicked(selectedElement.ClickedIndex, selectedElement.HoverString, PointerEventData.InputButton.Left);
								// Returning here skips scroll easing and filtering for this frame.
								return;
							}
							else if(reportInspect)
							{
								ButtonClicked(selectedElement.ClickedIndex, selectedElement.HoverString, PointerEventData.InputButton.Right);
								return;
							}
							else
							{
								// New index is clamped to the list; from index 0, Up gives -1,
								// which becomes 0.
								iMoveSelection = Mathf.FloorToInt(Mathf.Clamp((float)(SpawnedElements.IndexOf(selectedElement) + iMoveSelection), 0, SpawnedElements.Count - 1));
								Text selectedText = selectedElement.GetComponent<Text>();
								if (selectedText)
								{
									selectedText.color = oldSelectionColor;
								}
								Image selectedImage = selectedElement.GetComponent<Image>();
								if (selectedImage)
								{
									selectedImage.color = oldSelectionColor;
								}
								if (SurroundingImageEnabled && selectedElement.SurroundingImage)
									selectedElement.SurroundingImage.SetActive(false);

								// The old element's colours and surrounding image are restored
								// before the new one takes the highlight.
								selectedElement = SpawnedElements[iMoveSelection];
								selectedText = selectedElement.GetComponent<Text>();
								if (selectedText)
								{
									oldSelectionColor = selectedText.color;
									selectedText.color = SelectionColor;
								}
								selectedImage = selectedElement.GetComponent<Image>();
								if (selectedImage)
								{
									oldSelectionColor = selectedImage.color;
									selectedImage.color = SelectionColor;
								}
								if (SurroundingImageEnabled && selectedElement.SurroundingImage)
								{
									selectedElement.SurroundingImage.SetActive(true);
									selectedElement.PointerEnter();
								}
							}
						}
						else
						{
							// do the default selection, nothing more
							bKeySelectionActive = true;
							Text selectedText = selectedElement.GetComponent<Text>();
							if (selectedText)
							{
								oldSelectionColor = selectedText.color;
								selectedText.color = SelectionColor;
							}
							Image selectedImage = selectedElement.GetComponent<Image>();
							if (selectedImage)
							{
								oldSelectionColor = selectedImage.color;
								selectedImage.color = SelectionColor;
							}
							if (SurroundingImageEnabled && selectedElement.SurroundingImage)
							{
								selectedElement.SurroundingImage.SetActive(true);
								selectedElement.PointerEnter();
							}
						}
					}
					else
					{
						// A recently used pad highlights the current element with no input at all,
						// so pad users always see a selection.
						if (iMoveSelection == 0 && !bKeySelectionActive && NCConsoleInputModule.GamePadActive() && NCConsoleInputModule.RecentlyUsedPad())
						{
							bKeySelectionActive = true;
							Text selectedText = selectedElement.GetComponent<Text>();
							if (selectedText)
							{
								oldSelectionColor = selectedText.color;
								selectedText.color = SelectionColor;
							}
							Image selectedImage = selectedElement.GetComponent<Image>();
							if (selectedImage)
							{
								oldSelectionColor = selectedImage.color;
								selectedImage.color = SelectionColor;
							}
							if (SurroundingImageEnabled && selectedElement.SurroundingImage)
							{
								selectedElement.SurroundingImage.SetActive(true);
								selectedElement.PointerEnter();
							}
						}
					}
				}
			}
		}

		if (ScrollRegion)
		{
			float actionPowerLevel = Time.unscaledDeltaTime * ScrollRate;

			if (goLeftInInventory)
			{
				// Snaps straight to the left end without easing; the next frame sees the position
				// at 0, clears the request and resumes easing.
				if (horizontalScrollCurrent > 0.001f)
				{
					horizontalScrollTarget = 0;
					ScrollRegion.horizontalNormalizedPosition = 0;
					lastHorizontalScrollCurrent = 0;
					horizontalScrollCurrent = 0;
					justDoIt = true;
				}
				else
				{
					goLeftInInventory = false;
					horizontalScrollCurrent = Mathf.Lerp(horizontalScrollCurrent, horizontalScrollTarget, actionPowerLevel);
				}
			}
			else
			{
				horizontalScrollCurrent = Mathf.Lerp(horizontalScrollCurrent, horizontalScrollTarget, actionPowerLevel);
			}

			// One-time correction: once more than seven elements exist and the ScrollRect sits
			// within 0.05 of the middle, it is set to the left end. switchedBack is then set and
			// nothing in this class clears it again.
			if (!switchedBack)
			{
				if (SpawnedElements.Count > 7)
				{
					if (Mathf.Abs(ScrollRegion.horizontalNormalizedPosition - 0.5f) < 0.05f)
					{
						ScrollRegion.horizontalNormalizedPosition = 0;
						switchedBack = true;
					}
				}
			}

			// The forced horizontal write clears the shared flag, so in the same frame the
			// vertical write happens only if its value changed.
			if (lastHorizontalScrollCurrent != horizontalScrollCurrent || justDoIt)
			{
				ScrollRegion.horizontalNormalizedPosition = horizontalScrollCurrent;
				lastHorizontalScrollCurrent = horizontalScrollCurrent;
				justDoIt = false;
			}

			verticalScrollCurrent = Mathf.Lerp(verticalScrollCurrent, verticalScrollTarget, actionPowerLevel);

			if (lastVerticalScrollCurrent != verticalScrollCurrent || justDoIt)
			{
				ScrollRegion.verticalNormalizedPosition = verticalScrollCurrent;
				lastVerticalScrollCurrent = verticalScrollCurrent;
				justDoIt = false;
			}
			if (scrollingActive && RightScroller && LeftScroller)
			{
				CheckHorizontalScrollTriggers(horizontalScrollCurrent);
			}
		}

		if (filtering && SpawnedElements != null)
		{
			// Tests at most ten elements per frame; 25 elements take three frames. Enable and
			// Disable results adjust the active count, while other results leave it unchanged.
			for (int step = 0; step < 10; ++step)
			{
				if (filterScan < SpawnedElements.Count)
				{
					switch (SpawnedElements[filterScan].HoverFilter(filterString))
					{
						case NCGUIGenericUIListElement.HoverResult.Enable:
							++iActiveElements;
							break;
						case NCGUIGenericUIListElement.HoverResult.Disable:
							--iActiveElements;
							break;
						default:
							break;
					}
					++filterScan;
				}
				else
				{
					break;
				}
			}
		}
	}

	/// <summary>
	/// Sets the request handled by the snap step in Update.
	/// </summary>
	public void GoLeftInInventory()
	{
		justDoIt = true;
		goLeftInInventory = true;
	}

	internal void ReportSelect(NCGUIGenericUIListElement elem)
	{
		if (elem == null)
		{
			return;
		}

		if (SeparateHighlighting)
		{
			// Raises the new element's colour multiplier to 1.5, then returns the previous one to
			// 1.0.
			Selectable selectElem = elem.GetComponent<Selectable>();
			if (selectElem)
			{
				var block = selectElem.colors;
				block.colorMultiplier = 1.5f;
				selectElem.colors = block;
			}

			if (SeparateHighlighting && lastSelected != null)
			{
				selectElem = lastSelected.GetComponent<Selectable>();
				if (selectElem)
				{
					var block = selectElem.colors;
					block.colorMultiplier = 1.0f;
					selectElem.colors = block;
				}
			}
		}

		// Comparing ClickedIndex with the count treats ids as list positions; the first and last
		// positions do not scroll.
		if(!invIsActive && elem.ClickedIndex != 0 && elem.ClickedIndex != SpawnedElements.Count - 1)
		{
			if(NCConsoleInputModule.JoysticksFound() && SpawnedElements.Count > 7)
			{
				// The direction comes from comparing with the last id that scrolled; an equal id
				// neither scrolls nor updates it.
				if (elem.ClickedIndex < lastSelectedIndex)
				{
					ScrollVertical(-GetScrollValue());
					lastSelectedIndex = elem.ClickedIndex;
				}
				else if (elem.ClickedIndex > lastSelectedIndex)
				{
					ScrollVertical(GetScrollValue());
					lastSelectedIndex = elem.ClickedIndex;
				}
			}
		}
		lastSelected = elem;

		if (OutputSelected)
		{
			OutputSelected.text = elem.HoverString;
			OutputSelected.SetAllDirty();
		}

		if (FillOutInputOnSelect)
			FillOutInputOnSelect.text = elem.HoverString;

		// Callbacks run in the order they were registered and receive the element's hover text and
		// id.
		foreach (SelectionCallback cb in callOnSelect)
		{
			if (cb != null)
			{
				cb(elem.HoverString, elem.ClickedIndex);
			}
		}
	}

	public delegate void SelectionCallback(string s, int id);
	List<SelectionCallback> callOnSelect = new List<SelectionCallback>();

	/// <summary>
	/// Does not check for duplicates, so a delegate added twice runs twice per selection.
	/// </summary>
	public void AddCallback(SelectionCallback scc)
	{
		callOnSelect.Add(scc);
	}

	/// <summary>
	/// Changes only the targets, so the list eases back to the left and top rather than jumping.
	/// </summary>
	internal void resetScroll()
	{
		horizontalScrollTarget = 0;
		verticalScrollTarget = 1;
		justDoIt = true;
	}

	internal void SetFilterByHover(string p)
	{
		// Compared before lowercasing, so a string that differs only in case restarts the scan.
		// The active count is adjusted by the filter results rather than reset.
		if (p != filterString)
		{
			filterString = p.ToLower();
			filtering = true;
			filterScan = 0;
		}
	}

	public bool OutOfGracePeriod
	{
		get
		{
			if (ClickGraceTime > Time.time)
				return false;
			return true;
		}
	}

	/// <summary>
	/// Spacing range; UpdateSpacing maps the active-element count range set by the two entry fields
	/// onto it.
	/// </summary>
	public float minSpacing = 10;
	public float maxSpacing = 30;
	public float entryMaxSpacing = 4;
	public float entryMinSpacing = 8;


	void UpdateSpacing()
	{
		if (spacingPlacer)
		{
			float clampMin = entryMinSpacing;
			float clampMax = entryMaxSpacing;
			bool doInvert = false;
			// The entry bounds may be given in either order; if they are reversed, they are
			// swapped and the result is inverted.
			if (clampMax < clampMin)
			{
				clampMin = entryMaxSpacing;
				clampMax = entryMinSpacing;
				doInvert = true;
			}
			float lerpValue = Mathf.Clamp(iActiveElements, clampMin, clampMax);
			lerpValue = (lerpValue - clampMin) / (clampMax - clampMin);
			if (doInvert)
			{
				lerpValue = 1.0f - lerpValue;
			}
			// With the defaults, the bounds 8 and 4 are swapped and inverted; 6 elements give 0.5,
			// so spacing is 20. Four or fewer give 30, and eight or more give 10.
			spacingPlacer.spacing = (lerpValue * (maxSpacing - minSpacing)) + minSpacing;
		}
		
		justDoIt = true;
	}

	float fhoverscroll = 0;

	/// <summary>
	/// The value persists until it is set back to 0, and Update keeps scrolling at that rate.
	/// </summary>
	public void HoverScroll(float magnitude)
	{
		fhoverscroll = magnitude;
	}

	public GameObject RightScroller;
	public GameObject LeftScroller;

	/// <summary>
	/// Repeats Update's guards so it can be called on its own; the activeSelf checks avoid
	/// redundant SetActive calls.
	/// </summary>
	void CheckHorizontalScrollTriggers(float horizontalScrollCurrent)
	{
		if (!scrollingActive)
		{
			return;
		}
		if (!LeftScroller || !RightScroller)
		{
			return;
		}
		// Near the left end the left arrow is hidden, near the right end the right one, and both
		// show in between.
		bool shouldDisableLeftScroller = (horizontalScrollCurrent < 0.05f);
		bool shouldDisableRightScroller = (horizontalScrollCurrent > 0.95f);

		if (shouldDisableLeftScroller)
		{
			if (LeftScroller && LeftScroller.activeSelf)
			{
				LeftScroller.SetActive(false);
			}
			if (RightScroller && !RightScroller.activeSelf)
			{
				RightScroller.SetActive(true);
			}
		}
		else if (shouldDisableRightScroller)
		{
			if (RightScroller && RightScroller.activeSelf)
			{
				RightScroller.SetActive(false);
			}
			if (LeftScroller && !LeftScroller.activeSelf)
			{
				LeftScroller.SetActive(true);
			}
		}
		else
		{
			if (RightScroller && !RightScroller.activeSelf)
			{
				RightScroller.SetActive(true);
			}
			if (LeftScroller && !LeftScroller.activeSelf)
			{
				LeftScroller.SetActive(true);
			}
		}
	}
}
