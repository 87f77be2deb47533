/*
 * Base component for scene objects that react to touches and clicks. Awake classifies the object
 * and subscribes it to the touch, unregister and dialogue events of a shared background event
 * source. TouchedByUser then routes each accepted touch to overridable hooks: Touched, Examine,
 * Interact, InteractInventory and InteractSebastian. The persistent object, app info, GUI, event
 * source, FunctionCalls hub and loaded level number sit in static fields that every instance
 * shares; whichever Awake runs first fills them. Most other public methods are thin wrappers that
 * forward to that hub, either acting at once or adding a step to its queue. Awake must have found
 * the persistent object before those wrappers run, because they use the cached hub directly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Subclasses override the virtual hooks to give an object its own reactions. The base Interact and
/// InteractInventory queue a random stock line, and the base Touched and Examine do nothing.
/// Inspector fields set drawing order, dragging and speech bubble placement.
/// </summary>
public class ObjectInteractive : MonoBehaviour
{
	// The sorting Layer order: negative: behind the character, positive: over sebastian
	public int SortingLayerOrder;
 
	/// <summary>
	/// Awake applies this to the renderer only when it is non-empty. SetSortingLayerName keeps this
	/// field and the renderer in step.
	/// </summary>
	public string SortingLayerName;

	
	// Walking or not walking
	public bool Draggable;
	public bool Trigger;
	/// <summary>
	/// True while a drag is in progress. EnableDragging and DragTheObject set it, and
	/// DisableDragging clears it. While it is set, TouchedByUser treats a Draggable object as
	/// touched, whatever name the event carries.
	/// </summary>
	bool Dragging;
	// Hide hotspot?
	public bool DontShowHotspot;
	
	// Color of the chara when she talks
	public Color CharacterColor;
	
	// Speechbubble offset
	public Vector2 OffsetForSpeechBubble;
	/// <summary>
	/// ReverseSpeechbubbleOffset negates this together with the bubble offset, but only when its
	/// magnitude exceeds 0.01.
	/// </summary>
	public float OffsetNippleBy;
	public bool ForceVerticalFlip;
	/// <summary>
	/// ChangeBubbleSideTo overwrites this with whatever direction string it receives.
	/// </summary>
	public string activeSide;
	
	// Some objects are above the ground, they need to be switched to the ground
	public float ObjectAboveGround;
	
	// The vector for targetting walkways on exit
	public Vector3 ExitVector;
	// The level specification for the targetted walkway
	public int ExitLevel;
	
	// Walkway speed for walking NPC only
	public float walkingSpeed;
	
	// To prevent double touch events
	bool subscriber;
	
	// statically initialize the persist
	internal static GameObject persist;
	// statically initialize the appInfos
	internal static PersistentScript theAppInfos;
	// and the Gui
	internal static Gui theGui;
	// and the calls
	internal static FunctionCalls theCalls;
	
	// To speed up checks on type of clicked object
	bool interactiveObject;
	/// <summary>
	/// Cached result of the string lookup. Once non-empty, GetLocalizedName returns it without
	/// another lookup unless it is told the language changed.
	/// </summary>
	string localizedName;
	// The number for the localized string
	public int LocalizedNameNo = -1;
	/// <summary>
	/// Awake sets these once from the object's tag. NPC tags set both npc and interactiveObject,
	/// and interactive-object tags set only interactiveObject. The background tag, or a name
	/// containing "background" in any case, sets background. An object matching none leaves all
	/// three false.
	/// </summary>
	bool npc;
	bool background;
	/// <summary>
	/// Awake copies this from PersistentScript.TouchPlatform at its end, even when the persistent
	/// object was not found. It selects the tap debounce timing and the drag offset handling.
	/// </summary>
	bool TouchPlatform;
	/// <summary>
	/// Renderer used for sorting. Awake looks it up, and the two sorting setters look it up again
	/// if it is still null.
	/// </summary>
	Renderer theRend;
	
	// Some objects are clicked more than once, so we need to suppress multiply clicked events
	float clickedTime;
	
	/// <summary>
	/// Static, so every instance shares it and each Awake overwrites it with the currently loaded
	/// level. It is -1 until some Awake runs. The step sounds and the level 2 and 3 click counting
	/// read it.
	/// </summary>
	static int theLoadedLevel = -1;
	
	/// <summary>
	/// Offset from the object's position to the first touch point of a drag on touch platforms.
	/// Zero means it has not been measured yet, so the next DragTheObject measures it.
	/// </summary>
	Vector2 draggingDistance = Vector2.zero;
	
	/// <summary>
	/// The movement wrappers compare targets against this and skip the call when the target is all
	/// zero.
	/// </summary>
	static readonly Vector3 Vector3zero = new Vector3(0.0f, 0.0f, 0.0f);
	
	/// <summary>
	/// Shared event source. Awake subscribes every instance's Toucher, Dialogue and Unreg handlers
	/// to it.
	/// </summary>
	[HideInInspector]
	public static BackgroundEventsClass TheBgEvents;
	/// <summary>
	/// Set in Awake when no object tagged PersistentTag exists. In that case no static lookup,
	/// classification, subscription or sorting setup happens.
	/// </summary>
	[HideInInspector]
	public bool NotLoadedCorrectly;
	
	/// <summary>
	/// Returns true for levels 8, 25, 27 to 29 and 33 to 37, and false for every other level.
	/// </summary>
	bool PostProcessedLevelsContains()
	{
		// Reads the level afresh on every call instead of using the cached theLoadedLevel.
		int levelLoaded = PersistentScript.GetLoadedLevel();
		return (levelLoaded == 8 || levelLoaded == 25 || (levelLoaded >= 27 && levelLoaded <= 29) || (levelLoaded >= 33 && levelLoaded <= 37));
	}
	
	// to toggle
	public void DisableDragging()
	{
		// Resetting the offset makes the next drag measure a fresh grab point instead of reusing
		// the previous one.
		Dragging = false;
		draggingDistance = Vector2.zero;
	}
	
	public void EnableDragging()
	{
		// Setting the flag directly lets TouchedByUser accept touches for a Draggable object
		// before any DragTheObject call.
		Dragging = true;
		draggingDistance = Vector2.zero;
	}
	
	public bool IsDragging()
	{
		return Dragging;
	}
	
	/// <summary>
	/// Resolution order: -2 always gives an empty string. A cached non-empty name is reused unless
	/// languageChanged is true. -1 returns whatever is cached, which stays null if nothing was ever
	/// loaded. Any other number is looked up under LocalizedNameNo plus 6000, so 17 reads entry
	/// 6017.
	/// </summary>
	public string GetLocalizedName(bool languageChanged = false)
	{
		if (LocalizedNameNo == -2)
		{
			return string.Empty;
		}
		// localized names are not supposed to change
		if (!languageChanged && !string.IsNullOrEmpty(localizedName))
		{
			return localizedName;
		}
		if (LocalizedNameNo != -1)
		{
			// find the persist object if there is one
			if (theCalls == null)
			{
				// Finds the hub lazily when the name is requested before any Awake has cached it.
				persist = GameObject.FindGameObjectWithTag("PersistentTag");
				if (persist != null)
				{
					theCalls = persist.GetComponent<FunctionCalls>();
				}
			}
			localizedName = theCalls.GetStringFromFile(LocalizedNameNo + 6000, true).Value;
			return localizedName;
		}
		return localizedName;
	}
	
	/// <summary>
	/// Stores the new number and, unless it is -1, replaces the cached name at once using the same
	/// plus-6000 key. With -1 the previous cached name stays, and GetLocalizedName keeps returning
	/// it.
	/// </summary>
	public void RenameObject(int lnn)
	{
		LocalizedNameNo = lnn;
		if (LocalizedNameNo != -1)
		{
			localizedName = theCalls.GetStringFromFile(LocalizedNameNo + 6000, true).Value;
		}
	}
	

	/// <summary>
	/// Fills each static reference only while it is null, so the first instance to wake does the
	/// lookups and later ones reuse them. The order matters: TheBgEvents is cached before Subscribe
	/// uses it.
	/// </summary>
	public void Awake()
	{
		if (persist == null)
		{
			persist = GameObject.FindGameObjectWithTag("PersistentTag");
		}
		if (persist != null)
		{
			if (theAppInfos == null)
			{
				theAppInfos = persist.GetComponent<PersistentScript>();
			}
			if (theGui == null)
			{
				theGui = persist.GetComponent<Gui>();
			}
			if (TheBgEvents == null)
			{
				TheBgEvents = persist.GetComponent<BackgroundEventsClass>();
			}
			// Every instance subscribes, including backgrounds and objects with unrecognised tags,
			// because TouchedByUser itself decides whether a touch concerns this object.
			Subscribe(TheBgEvents);
			if (theCalls == null)
			{
				theCalls = persist.GetComponent<FunctionCalls>();
			}
			
			// directly assign the localized name
			if (theCalls != null)
			{
				// -1 and -2 both skip the eager lookup. -1 leaves localizedName unset, and -2
				// makes GetLocalizedName return an empty string.
				if (LocalizedNameNo != -1 && LocalizedNameNo != -2)
				{
					localizedName = theCalls.GetStringFromFile(LocalizedNameNo + 6000, true).Value;
				}
			}
			
			// Here we speed up the execution of alternate checks for object type!
			if (gameObject.CompareTag("NPCTag") || gameObject.CompareTag("NPCandWalkbehindTag"))
			{
				npc = true;
				interactiveObject = true;
			} else if (gameObject.CompareTag("InteractiveObjectTag") || gameObject.CompareTag("InteractiveObjectAndWalkbehindTag"))
			{
				interactiveObject = true;
			} else if (gameObject.CompareTag("BackgroundTag")
				|| (gameObject.name.IndexOf("background", StringComparison.OrdinalIgnoreCase) >= 0))
			{
				background = true;
			}
			
			theLoadedLevel = PersistentScript.GetLoadedLevel();
			theRend = gameObject.GetComponent<Renderer>();
			if (theRend == null)
			{
				theRend = gameObject.GetComponent<SpriteRenderer>();
			}
			if (theRend != null)
			{
			
				if (!string.IsNullOrEmpty(SortingLayerName))
				{
					theRend.sortingLayerName = SortingLayerName;
				}
					
				// Reconciles the Inspector value with the renderer. The field wins only when the
				// renderer still has order 0 and the field is non-zero; otherwise the renderer's
				// order is copied back into the field. Renderer 0 with field 5 makes the renderer
				// 5, and renderer 3 with field 5 makes the field 3.
				if (theRend.sortingOrder == 0 && SortingLayerOrder != 0)
				{
					theRend.sortingOrder = SortingLayerOrder;
				} else
				{
					SortingLayerOrder = theRend.sortingOrder;
				}
			}
		} else
		{
			NotLoadedCorrectly = true;
		}
		TouchPlatform = PersistentScript.TouchPlatform;
	}

	public Color GetColorOfCharacter()
	{
		return CharacterColor;
	}
	
	// Change sortinglayername
	public void SetSortingLayerName(string slName)
	{
		// Looks the renderer up lazily because this can run before Awake. The field is stored even
		// without a renderer, so a later Awake still applies the name.
		if (theRend == null)
		{
			theRend = gameObject.GetComponent<Renderer>();
		}
		if (theRend == null)
		{
			theRend = gameObject.GetComponent<SpriteRenderer>();
		}
		if (theRend != null)
		{
			theRend.sortingLayerName = slName;
		}
		SortingLayerName = slName;
	}
	
	// Change sortingorder
	public void SetSortingLayerOrder(int slOrder)
	{
		// Uses the same lazy lookup as SetSortingLayerName. The renderer and SortingLayerOrder
		// both receive slOrder, so they stay equal.
		if (theRend == null)
		{
			theRend = gameObject.GetComponent<Renderer>();
		}
		if (theRend == null)
		{
			theRend = gameObject.GetComponent<SpriteRenderer>();
		}
		if (theRend != null)
		{
			theRend.sortingOrder = slOrder;
		}
		SortingLayerOrder = slOrder;
	}

	/// <summary>
	/// Attaches this instance's touch, unregister and dialogue handlers to the given source and
	/// marks the instance as subscribed. Unregister later detaches from TheBgEvents, so the source
	/// passed here is expected to be that same shared object.
	/// </summary>
	public void Subscribe(BackgroundEventsClass bg)
	{
		bg.Toucher += TouchedByUser;
		bg.Unreg += Unregister;
		bg.Dialogue += DialogueEvent;
		subscriber = true;
	}

	/// <summary>
	/// The subscriber flag means calls from both the Unreg event and OnDestroy remove the handlers
	/// only once. Removing itself from Unreg while that event is being raised does not disturb the
	/// current raise, because a multicast delegate's invocation list is fixed when it is invoked.
	/// </summary>
	void Unregister()
	{
		if (subscriber && TheBgEvents != null)
		{
			TheBgEvents.Toucher -= TouchedByUser;
			TheBgEvents.Dialogue -= DialogueEvent;
			TheBgEvents.Unreg -= Unregister;
			subscriber = false;
		}
	}


	public void OnDestroy()
	{
		// Detaches so the shared source stops calling into this instance once it is destroyed.
		Unregister();
	}

	/// <summary>
	/// Every subscribed instance receives every touch. The method first decides whether the touch
	/// is meant for this object, then debounces, then routes. A right click examines the object or
	/// drops the held item. A left click uses the held item or interacts bare-handed. Backgrounds
	/// pass the target test for any touch, but beyond Touched they only act on a right click while
	/// an item is held.
	/// </summary>
	public void TouchedByUser(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		float ct = Time.time;
			
		// Touches within 2 seconds of clickedTime are ignored. Because clickedTime starts at 0,
		// every touch while Time.time is at most 2 seconds is ignored as well.
		if ((posAName != null) && (ct - clickedTime > 2.0f))
		{
			// Target test: backgrounds accept everything, and a Draggable object being dragged
			// accepts any name. Otherwise the event's name must equal this object's name exactly.
			if (background || 
				((Draggable && Dragging) || ((this.name != null) && (posAName.Name != null) && posAName.Name.Equals(this.name))))
			{
				// Requires a press, a right click or an active drag. A Draggable object that is
				// not being dragged still needs a press.
				if (posAName.ButtonPressed || posAName.RightClick || (Draggable && Dragging))
				{
					// Only plain objects update the debounce time. Draggable objects, backgrounds
					// and touches whose name contains Seb can be touched again immediately. On a
					// touch platform, a TappableTag object sets clickedTime one second back, so
					// after a tap at 10.0 s the next tap is accepted after 11.0 s instead of 12.0
					// s. On other platforms, a TappableTag object leaves clickedTime unchanged.
					if (!Draggable && !background && !posAName.Name.Contains("Seb"))
					{
						if (!TouchPlatform)
						{
							if (!gameObject.CompareTag("TappableTag"))
							{
								clickedTime = ct;
							}							
						}
						else if (!gameObject.CompareTag("TappableTag"))
						{
							clickedTime = ct;
						}
						else
						{
							clickedTime = ct - 1.0f;							
						}
					}
					// Touched runs first, before any inventory or examine handling, and it also
					// runs for backgrounds and drags.
					Touched(hit, posAName);
					string activeInventory = string.Empty;
					if (theAppInfos != null)
					{
						activeInventory = theAppInfos.GetActiveInventory();
					}
					// A missing app info store is treated like an empty hand.
					bool inventoryIsEmpty = activeInventory.Equals(string.Empty);
					if (posAName.RightClick)
					{
						// A right click while holding an item only deselects the item; the object
						// is not examined.
						if (!inventoryIsEmpty)
						{
							theCalls.ResetActiveItemInInventory();
							TheBgEvents.TooltipStringObjectName = string.Empty;
						} 
						else if (!background)
						{
							if (!TouchPlatform)
							{
								// On levels 2 and 3 on non-touch platforms, right clicks are
								// counted for the reminder below. The reminder tutorial is hidden
								// once the player uses right click.
								if (theLoadedLevel == 2 || theLoadedLevel == 3)
								{
									SetValueForSetting("rightClicked", GetValueForSetting("rightClicked") + 1);
									theCalls.HideTutorial("RightClickReminder");
								}
							}
							Examine(hit, posAName);
							TheBgEvents.TooltipStringObjectName = string.Empty;
						}
					} else if (!background)
					{

						if (!inventoryIsEmpty)
						{
							// The held item's name is matched case-insensitively. Any item
							// containing "sebastian" used on an NPC takes this path and counts
							// towards the conversation achievement.
							if (npc && activeInventory.IndexOf("sebastian", StringComparison.OrdinalIgnoreCase) >= 0)
							{
								InteractSebastian(hit, posAName, activeInventory);
								CheckTalkTwenty();
							} else
							{
								InteractInventory(hit, posAName, activeInventory);
							}
						} else
						{
							bool inhibitInteraction = false;
							if (!TouchPlatform)
							{
								if (theLoadedLevel == 2 || theLoadedLevel == 3)
								{
									// Counts left clicks on levels 2 and 3 until the reminder has
									// been shown once, but not while the script blocks touch
									// events. lefts holds the count before this click. With lefts
									// 11 and 2 right clicks, 11 > 10 and 11 > 8, so the reminder
									// shows if the GUI is in the Nothing mode, and this click's
									// Interact is suppressed.
									if (!GetFlag("rightClickReminded"))
									{
										if (!TheBgEvents.GetBlockTouchEventsForScript())
										{
											int lefts = GetValueForSetting("leftClicked");
											SetValueForSetting("leftClicked", lefts + 1);
											if (lefts > 10 && lefts > 4 * GetValueForSetting("rightClicked"))
											{
												if (theGui != null)
												{
													if (theGui.GetActiveMode() == Gui.activeMode.Nothing)
													{
														inhibitInteraction = true;
														SetFlag("rightClickReminded", true);
														TutorialManager.ShowTutorial("RightClickReminder");
													}
												}
											}
										}
									}
								}
							}
							if (!inhibitInteraction)
							{
								if (theCalls != null)
								{
									// Touch events are blocked before Interact only for
									// interactive objects outside the levels listed in
									// PostProcessedLevelsContains; the unblock below is queued on
									// the same condition.
									if (interactiveObject && !PostProcessedLevelsContains())
									{
										theCalls.BlockTouchEvents();
									}
								}
								Interact(hit, posAName);
							}
							// Queued whether or not Interact ran.
							if (interactiveObject && !PostProcessedLevelsContains())
							{
								QueueUnblockTouchEvent();
							}
						}
					}
				}
			}
		}
	}

	// Talk 20 times to sebastian
	public void CheckTalkTwenty()
	{
		// Each object counts once, tracked by a flag keyed on its GameObject name, so two objects
		// with the same name share one entry. The counter is read before it is incremented. The
		// achievement is queued when the stored count was already 19, which is the 20th distinct
		// object, and on each later distinct one.
		if (!GetFlag("sebastianTalkedTo_" + gameObject.name))
		{
			int numberOfConvs = GetValueForSetting("noOfSebastianConversations");
			SetValueForSetting("noOfSebastianConversations", numberOfConvs + 1);
			SetFlag("sebastianTalkedTo_" + gameObject.name);
			if (numberOfConvs >= 19)
			{
				QueueReportAchievement("Conversationalist");
			}
		}
	}
	
	// To let the object dragged by a RaycastHit.
	public virtual void DragTheObject(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		// On touch platforms the first call measures the offset and later calls keep it. With the
		// object at (1, 1) and the first touch at (1.3, 0.8), the offset is (0.3, -0.2). A later
		// touch at (2.3, 1.8) is then passed on as (2.0, 2.0). Other platforms pass the raw touch
		// point.
		Dragging = true;
		
		if (TouchPlatform)
		{
			if (draggingDistance == Vector2.zero)
			{
				Vector3 objectPos = gameObject.transform.position;
				draggingDistance = new Vector2(hit.point.x - objectPos.x, hit.point.y - objectPos.y);
			} 
			Vector3 newHit = new Vector3(hit.point.x - draggingDistance.x, hit.point.y - draggingDistance.y, hit.point.z);
			hit.point = newHit;
		}
		
		// RaycastHit is a struct, so the adjusted point changes only this local copy that is
		// passed on, not the caller's value.
		TheBgEvents.DragTheObject(hit, posAName, gameObject, false);
	}

	/// <summary>
	/// Empty hook called for every accepted touch before TouchedByUser's routing. Subclasses
	/// override it for behaviour that should run whatever the click type.
	/// </summary>
	public virtual void Touched(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
	}

	/// <summary>
	/// Called on a right click with an empty hand on non-background objects. The base does nothing,
	/// so such objects give no response unless a subclass overrides it.
	/// </summary>
	public virtual void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		// default implementation
	}

	/// <summary>
	/// Base fallback for a bare-handed click. Integer Random.Range excludes its upper bound, so n
	/// is 0 to 3 and picks one of the four stock lines. It then queues an unblock of touch events
	/// after the line.
	/// </summary>
	public virtual void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		int[] stringToBeDisplayGeneralInteract = { 3149, 4635, 4636, 4638 };
		
		int n = UnityEngine.Random.Range(0, 4);
		if (n == 4) {
			n = 3;
		}
		QueueDisplayStringWithNumber(stringToBeDisplayGeneralInteract[ n ]);
		QueueUnblockTouchEvent();
	}
	
	public virtual void ClickedByGamePad()
	{
	}

	/// <summary>
	/// Base fallback for using a held item here. Index 0 to 4 picks one of five stock lines, and
	/// activeInventory is not inspected.
	/// </summary>
	public virtual void InteractInventory(RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory)
	{
		int[] stringToBeDisplayGeneralInteract = { 3149, 4635, 4636, 4637, 4638 };
		
		int n = UnityEngine.Random.Range(0, 5);
		if (n == 5) {
			n = 4;
		}
		QueueDisplayStringWithNumber(stringToBeDisplayGeneralInteract[ n ]);

		// don't block subsequent interactability 
	}

	// Sebastian special
	public virtual void InteractSebastian(RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory)
	{
		// The base response is one fixed line, whatever the item or NPC.
		QueueDisplayStringWithNumber(4728);

		// don't block subsequent interactability 
	}

	// Event DialogueEvent handed to the objects when the character talks
	public void DialogueEvent(DialogueEventArgs diArgs)
	{
		// Raised for every speaker on all subscribers. Each instance reacts only when the speaker
		// name exactly equals its own GameObject name.
		if ((gameObject != null) && (diArgs != null))
		{
			string charactersName = diArgs.Name;
			
			if (!string.IsNullOrEmpty(charactersName) && charactersName.Equals(gameObject.name))
			{
				// Send the DialogueEventArgs only to your own Object
				{
					if (!diArgs.Talking) 
					{
						StopTalkingAnim();
					} else
					{
						// Talking
						string dialogueText = diArgs.Text;
						// A non-talking event always stops the talking animation. Talking text
						// made only of three dots, four dots or the single ellipsis character
						// leaves the animation unchanged; any other text starts the Talk
						// animation.
						if (!dialogueText.Equals("...") && !dialogueText.Equals("....") && !dialogueText.Equals("…"))
						{
							Animate("Talk");
						}
					}
				}
			}
		}
	}

	// Stop the talking anim of the object
	public void StopTalkingAnim()
	{
		// Does nothing when the object has no AnimationPicker.
		AnimationPicker animScript = GetComponent<AnimationPicker>();
		if (animScript != null)
		{
			animScript.StopTalkingAnim();
		}
	}

	// Animate objectname with Animation name!
	public void Animate(string objectName, string theAnimation)
	{
		// The overloads differ only in target and delay. A target name is resolved by the hub, and
		// without a name this GameObject is used. withDelay defaults to false.
		ChangeAnimationOfObject(theAnimation, objectName, false);
	}

	// Animate this object with Animation name!
	public void Animate(string theAnimation)
	{
		ChangeAnimationOfThisObject(theAnimation, false);
	}

	// Animate this object with Animation name!
	public void Animate(string theAnimation, bool withDelay)
	{
		ChangeAnimationOfThisObject(theAnimation, withDelay);
	}

	// Animate objectname with Animation name!
	public void Animate(string objectName, string theAnimation, bool withDelay)
	{
		ChangeAnimationOfObject(theAnimation, objectName, withDelay);
	}

	// Change the Animation of the object that contains the calling script
	void ChangeAnimationOfThisObject(string theAnimation, bool withDelay)
	{
		// Passes the GameObject itself rather than its name.
		theCalls.ChangeAnimationOfObject(theAnimation, gameObject, withDelay);
	}

	public void TriggerAnimation(string objectName, string triggerName)
	{
		theCalls.TriggerAnimation(objectName, triggerName);
	}

	public void DoAnimationForObject(string ani, string objectName)
	{
		theCalls.DoAnimationForObject(ani, objectName);
	}

	public void DisplayStrings(List<KeyValuePair<int, string>> toBeDisplayed)
	{
		theCalls.DisplayStrings(toBeDisplayed);
	}

	public void DisplayString(KeyValuePair<int, string> toDisplay)
	{
		theCalls.DisplayString(toDisplay);
	}

	// Finds the Animation of the object that contains the calling script
	void ChangeAnimationOfObject(string theAnimation, string objectName, bool withDelay)
	{
		theCalls.ChangeAnimationOfObject(theAnimation, objectName, withDelay);
	}

	public void DoInteractAnimation()
	{
		theCalls.DoInteractAnimation();
	}

	public void DoDialogue(string dialogueName)
	{
		// The overloads use different defaults. The name-only form uses context 0 and waits for
		// the end of movement, while the form with a context does not wait.
		DoDialogue(dialogueName, 0, true);
	}
	
	public void DoDialogue(string dialogueName, bool waitForEndOfMovement)
	{
		DoDialogue(dialogueName, 0, waitForEndOfMovement);
	}

	public void DoDialogue(string dialogueName, int context)
	{
		DoDialogue(dialogueName, context, false);
	}
	
	public void DoDialogue(string dialogueName, int context, bool waitForEndOfMovement)
	{
		theCalls.DoDialogue(dialogueName, context, waitForEndOfMovement);
	}
	
	public void DisableNumberInDialogue(string dialogueName, int optionToTurnOff)
	{
		theCalls.DisableNumberInDialogue(dialogueName, optionToTurnOff);
	}
	
	public void EnableNumberInDialogue(string dialogueName, int optionToTurnOn)
	{
		theCalls.EnableNumberInDialogue(dialogueName, optionToTurnOn);
	}
	
	public void AlwaysDisableNumberInDialogue(string dialogueName, int optionToTurnOff)
	{
		theCalls.AlwaysDisableNumberInDialogue(dialogueName, optionToTurnOff);
	}
	
	public void AlwaysEnableNumberInDialogue(string dialogueName, int optionToTurnOn)
	{
		theCalls.AlwaysEnableNumberInDialogue(dialogueName, optionToTurnOn);
	}

	public bool GetFlag(string setting)
	{
		// The flag and setting accessors forward to the hub and need theCalls to have been cached
		// by Awake or by an earlier lookup.
		return theCalls.GetFlag(setting);
	}

	public void SetFlag(string setting)
	{
		// The one-argument form always sets the flag to true.
		SetFlag(setting, true);
	}

	public void SetFlag(string setting, bool value)
	{
		theCalls.SetFlag(setting, value);
	}

	public void SetSettingsString(string settingsstring, string value)
	{
		theCalls.SetSettingsString(settingsstring, value);
	}

	public string GetSettingsString(string settingsstring)
	{
		return theCalls.GetSettingsString(settingsstring);
	}

	public int GetValueForSetting(string settingsstring)
	{
		return theCalls.GetValueForSetting(settingsstring);
	}

	public void SetValueForSetting(string settingsstring, int value)
	{
		theCalls.SetValueForSetting(settingsstring, value);
	}

	public void DisplayTutorialNote(string theNote)
	{
		theCalls.DisplayTutorialNote(theNote);
	}

	public void CollectToInventory()
	{
		theCalls.CollectToInventory(gameObject);
	}

	public void CollectToInventoryWithoutAnimating(GameObject go)
	{
		theCalls.CollectToInventoryWithoutAnimating(go);
	}

	public void CollectToInventoryWithoutAnimating()
	{
		theCalls.CollectToInventoryWithoutAnimating(gameObject);
	}

	public void CollectToInventoryCrouch()
	{
		theCalls.CollectToInventoryCrouch(gameObject);
	}

	public void CollectToInventory(string nameOfObject)
	{
		theCalls.CollectToInventory(nameOfObject);
	}

	public void ChangeNameOfObjectInInventory(string oldName, string newName)
	{
		theCalls.ChangeNameOfObjectInInventory(oldName, newName);
	}

	public string GetActiveInventory()
	{
		// Returns an empty string rather than null when no app info store was found, which matches
		// the empty-hand test in TouchedByUser.
		if (theAppInfos != null)
		{
			return theAppInfos.GetActiveInventory();
		}
		return string.Empty;
	}

	public void SetActiveInventory(string inv)
	{
		// Updates the stored selection and the cursor separately. Either step is skipped if its
		// component was not found.
		if (theAppInfos != null)
		{
			theAppInfos.SetActiveInventory(inv);
		}
		if (theGui != null)
		{
			theGui.SetCursorWithObjectName(inv, false);
		}
	}

	public bool ObjectIsInInventory(string objectName)
	{
		return theCalls.ObjectIsInInventory(objectName);
	}

	public void RemoveFromInventory(string on)
	{
		theCalls.RemoveFromInventory(on);
	}

	public void ClearInventory()
	{
		theCalls.ClearInventorySave();
	}

	public void ResetActiveItemInInventory()
	{
		theCalls.ResetActiveItemInInventory();
	}

	public void Wait(float timeToWait)
	{
		theCalls.Wait(timeToWait);
	}

	public void ActivatePolygonWalkway(string pwwName)
	{
		theCalls.ActivatePolygonWalkway(pwwName);
	}

	public void ActivateWalkwayGroup(string groupName)
	{
		theCalls.ActivateWalkwayGroup(groupName);
	}
	
	public void DeactivateWalkwayGroup(string groupName)
	{
		theCalls.DeactivateWalkwayGroup(groupName);
	}

	public void AdviceIn(string whatAdvice)
	{
		theCalls.AdviceIn(whatAdvice);
	}

	public void DisplayStringWithNumber(int no)
	{
		theCalls.DisplayStringWithNumber(no);
	}

	// For assigning the Local name of an object 
	public KeyValuePair<int, string> GetStringFromFile(int no)
	{
		// Unlike the localized-name lookups, this passes false as the second argument and does not
		// add 6000 to the number.
		return theCalls.GetStringFromFile(no, false);
	}

	public void DimLights()
	{
		theCalls.DimLights();
	}

	public void UnDimLights()
	{
		theCalls.UnDimLights();
	}

	public void MakeInvisible(string on, bool immediately = true)
	{
		theCalls.MakeInvisible(on, immediately);
	}

	public void MakeOnlyInvisible(string on)
	{
		theCalls.MakeOnlyInvisible(on);
	}

	public void MakeVisible(string on)
	{
		theCalls.MakeVisible(on);
	}

	public void MakeOnlyVisible(string on)
	{
		theCalls.MakeOnlyVisible(on);
	}

	public void MakeInvisibleByTag(string tagName, bool immediately)
	{
		theCalls.MakeInvisibleByTag(tagName, immediately);
	}

	public void MakeVisibleByTag(string tagName)
	{
		theCalls.MakeVisibleByTag(tagName);
	}
	
	public void DisableCollider(string objectName)
	{
		theCalls.DisableCollider(objectName);
	}

	public void EnableCollider(string objectName)
	{
		theCalls.EnableCollider(objectName);
	}
	
	// Do transform from AGS coordinates into Unity position
	public Vector2 AGSCoordinateToUnity(int x, int y)
	{
		return theCalls.AGSCoordinateToUnity(x, y);
	}
	
	// Displays a AGS coordinate in the unity space
	public void DisplayAGSCoordinate(int x, int y)
	{
		theCalls.DisplayAGSCoordinate(x, y);
	}
	
	public void PutObjectToAGSPosition(int x, int y, float z, GameObject to)
	{
		theCalls.PutObjectToAGSPosition(x, y, z, to);
	}
	
	public GameObject FindBackgroundObject()
	{
		return theCalls.FindBackgroundObject();
	}

	public MoveObject GetNellyMover()
	{
		return theCalls.GetNellyMover();
	}

	public void DoClockWipeOut(float time)
	{
		theCalls.DoClockWipeOut(time);
	}

	public void DoClockWipeIn()
	{
		theCalls.DoClockWipeIn();
	}
	
	public void BlockInputForSeconds(float s)
	{
		theCalls.BlockInputForSeconds(s);
	}

	public void DoStepSoundForNPC()
	{
		bool playOnSandSound = false;
		bool playOnIceSound = false;
		// Picks the surface from the static level number. Level 33 gives ice, levels 6, 17, 30 and
		// 32 give sand, and all other levels give the plain step sound.
		if (theLoadedLevel == 33)
		{
			playOnIceSound = true;
		} else if (theLoadedLevel == 6 || theLoadedLevel == 17  ||  theLoadedLevel == 30 || theLoadedLevel == 32)
		{
			// on sand
			playOnSandSound = true;
		}
		
		if (playOnSandSound)
		{
			theCalls.DoSound("steponsand");
		} else if (playOnIceSound)
		{
			theCalls.DoSound("steponice");
		} else
		{
			theCalls.DoSound("step");
		}
	}

	public void DoStepSound()
	{
		bool playOnSandSound = false;
		bool playOnIceSound = false;
		// Uses the same level mapping as the NPC version. On levels 2, 7 and 22 the protagonist's
		// script decides whether she stands on sand. If the protagonist or her script is not
		// found, the plain step plays.
		if (theLoadedLevel == 33)
		{
			playOnIceSound = true;
		} else if (theLoadedLevel == 6 || theLoadedLevel == 17  ||  theLoadedLevel == 30 || theLoadedLevel == 32)
		{
			playOnSandSound = true;
		} else if (theLoadedLevel == 2 || theLoadedLevel == 7 || theLoadedLevel == 22)
		{
			GameObject nelly = theCalls.FindProtagonist();
			if (nelly)
			{
				TheNellyScript script = nelly.GetComponent<TheNellyScript>();
				if (script)
				{
					playOnSandSound = script.NellyOnSand();
				}
			}
		}
		
		if (playOnSandSound)
		{
			theCalls.DoSound("steponsand");
		} else if (playOnIceSound)
		{
			theCalls.DoSound("steponice");
		} else
		{
			theCalls.DoSound("step");
		}
	}

	public void DoBumpSound()
	{
		theCalls.DoSound("bump");
	}

	public void DoSound(string soundName)
	{
		theCalls.DoSound(soundName);
	}

	public void DoSound(string soundName, string source)
	{
		theCalls.DoSound(soundName, source);
	}

	public void PentaAppear()
	{
		// Fades the object named Pentagram in over 3 seconds.
		theCalls.FadeInObject("Pentagram", 3.0f);
	}

	public void HideBook()
	{
		MakeInvisible("Book", true);
	}

	public void BottleAppear()
	{
		theCalls.BottleAppear();
	}

	public void DisableLucas()
	{
		theCalls.MakeInvisible("Lucas(backer)", true);
	}

	public void WhiskeyCatch()
	{
		theCalls.WhiskeyCatch();
	}

	public void SanitaniaWheelCreak()
	{
		// Integer Random.Range excludes its upper bound, so n is 1 to 6. One of woodCreakSound_1
		// to woodCreakSound_6 plays on the Wheel source.
		int n = UnityEngine.Random.Range(1, 7);
		if (n == 7) {
			n = 6;
		}
		DoSound("woodCreakSound_" + n, "Wheel");
	}

	public void GeneralCreak(string source)
	{
		// Uses the same six-way pick as SanitaniaWheelCreak, but plays on the source the caller
		// names.
		int n = UnityEngine.Random.Range(1, 7);
		if (n == 7) {
			n = 6;
		}
		DoSound("woodCreakSound_" + n, source);
	}

	public void NancyProduceMachine()
	{
		MakeVisible("CoffeeMachine");
		DoAnimationForObject("Appear", "CoffeeMachine");
	}

	public void NellyOverboardSound()
	{
		DoSound("NellyOverboard", "NSplash");
	}

	public void MoveGeyser()
	{
		theCalls.MoveGeyser();
	}

	public void FireShot()
	{
		DoGunshotVolcano();
	}

	public void GroatBangHammer()
	{
		theCalls.GroatBangHammer();
	}

	/// <summary>
	/// The flinch animation is skipped while nellyPeeking or rayGunning is set. The ricochet sound
	/// plays in every case.
	/// </summary>
	public void NellyFlinch()
	{
		if (!GetFlag("nellyPeeking") && !GetFlag("rayGunning"))
		{
			theCalls.ChangeAnimationOfProtagonist("ModifiedInteract", false);
		}
		DoBulletRicochetSound();
	}

	public void VillainShoot()
	{
		// noOfPeeks holds the count before this shot, and the stored value is incremented for the
		// next call. The pre-increment value 0, 1 or 2 picks the hint line at the end.
		int noOfPeeks = GetValueForSetting("noOfPeeks");
		SetValueForSetting("noOfPeeks", noOfPeeks + 1);
		List<string> theList = new List<string>();
		theList.Add("Baron");
		theList.Add("Baroness");
		theList.Add("Zandt");
		// range starts at the three shooters and drops by the number of entries in the crater
		// background's distracted queue. The list drops every shooter whose name is queued. range
		// equals the list length only when each queued entry is one of these names and appears
		// once.
		int range = 3;
		GameObject bg = theCalls.FindBackgroundObject();
		if (bg)
		{
			VolcanoCraterBG theBG = bg.GetComponent<VolcanoCraterBG>();
			if (theBG)
			{
				Queue<string> distractedQueue = theBG.distractedQueue;
				range -= distractedQueue.Count;
				if (range < 3)
				{
					List<string> tempTheList = new List<string>();
					// Iterates over a copy because removing from a List while a foreach enumerates
					// it throws.
					tempTheList.AddRange(theList);
					foreach (string s in tempTheList)
					{
						if (distractedQueue.Contains(s))
						{
							theList.Remove(s);
						}
					}
				}
			}
		}
		string shootTarget = string.Empty;
		// Integer Random.Range excludes its upper bound, so middle is 1 to range. With Zandt
		// distracted, range is 2 and the list is Baron, Baroness, so middle 2 makes the Baroness
		// the target.
		int middle = UnityEngine.Random.Range(1, range + 1);
		if (middle == (range + 1))
		{
			middle = range;
		}
		shootTarget = theList[middle - 1];
		
		// Each shooter has its own range of random lines; the Baron falls through to the else
		// branch.
		if (shootTarget.Equals("Baroness"))
		{
			QueueDisplayRandom(4618, 4620);
		} else if (shootTarget.Equals("Zandt"))
		{
			QueueDisplayRandom(4621, 4622);
		} else
		{
			QueueDisplayRandom(4615, 4617);
		}
		
		// These steps are queued, not run: the target's SMAlt3 animation, a 0.1 second pause, then
		// the protagonist's MAlt2 animation.
		QueueAnimationWithNameForObjectName("SMAlt3", shootTarget);
		QueueWait(0.1f);
		QueueAnimationForProtagonist("MAlt2");
		
		// Only the first three shots add a hint, after 0.8 seconds, with a different line for
		// each. The nellyPeeking flag is cleared at the end of the queue in every case.
		if (noOfPeeks < 3)
		{
			QueueWait(0.8f);
			if (noOfPeeks == 0)
			{
				QueueDisplayStringWithNumber(5067);
			} else
			if (noOfPeeks == 1)
			{
				QueueDisplayStringWithNumber(5068);
			} else
			{
				QueueDisplayStringWithNumber(5069);
			}
		}
		QueueSetFlag("nellyPeeking", false);
	}

	public void ShowRio()
	{
		// n is 1 to 3, so one of Rio1, Rio2 or Rio3 plays its Interact animation.
		int n = UnityEngine.Random.Range(1, 4);
		if (n == 4) {
			n = 3;
		}
		DoAnimationForObject("Interact", "Rio" + n);
	}

	public void TreePushFail()
	{
		theCalls.TreePushFail();
	}

	public void TreePushSucceed()
	{
		theCalls.TreePushSucceed();
	}
	
	public void NellyAppear()
	{
		theCalls.NellyAppear();
	}
	
	public void MonoZap()
	{
		theCalls.MonoZap();
	}
	
	public void NellyHalo()
	{
		theCalls.NellyHalo();
	}

	public void TOLMonoPos(int onOff)
	{
		// Each of these six wrappers passes its own fixed object name, together with onOff, to the
		// same minigame call.
		theCalls.TOLMinigameObject("Mono", onOff);
	}
	
	public void TOLBaronPos(int onOff)
	{
		theCalls.TOLMinigameObject("Baron", onOff);
	}
	
	public void TOLShipPos(int onOff)
	{
		theCalls.TOLMinigameObject("Ship", onOff);
	}
	
	public void TOLCootPos(int onOff)
	{
		theCalls.TOLMinigameObject("Coot", onOff);
	}
	
	public void TOLBottlePos(int onOff)
	{
		theCalls.TOLMinigameObject("Bottle", onOff);
	}
	
	public void TOLLepPos(int onOff)
	{
		theCalls.TOLMinigameObject("Lep", onOff);
	}

	public void grabberGrab()
	{
		theCalls.grabberGrab();
	}

	public void RackhamRoof()
	{
		theCalls.RackhamRoof();
	}

	public void RackhamUnRoof()
	{
		theCalls.RackhamUnRoof();
	}

	public void AmputationAppear()
	{
		theCalls.AmputationAppear();
	}

	public void JugAppear()
	{
		MakeVisible("WB1");
		MakeVisible("Jug");
	}

	public void DroppedJugAppear()
	{
		theCalls.DroppedJugAppear();
	}

	public void JugDisAppear()
	{
		MakeInvisible("WB1", true);
		MakeInvisible("Jug", true);
	}

	public void JugDripDisAppear()
	{
		MakeInvisible("JugDrip", true);
	}

	public void JugDripAppear()
	{
		MakeVisible("JugDrip");
	}

	public void EricSwitch()
	{
		theCalls.EricSwitch();
	}

	public void AmputationSmash()
	{
		MakeInvisible("Amputation", true);
		MakeVisible("AmputationSmashed");
		DoSound("ampu_smash");
		SetFlag("vzampsmashed", true);
	}

	public void PlayerTakeObject()
	{
		theCalls.OpponentTakeObject();
	}

	public void OpponentSaveObject()
	{
		theCalls.OpponentSaveObject();
	}

	public void OpponentDropObject()
	{
		theCalls.OpponentDropObject();
	}

	public void MoveSebastian()
	{
		theCalls.MoveSebastian();
	}

	public void HideBaronBaronessZandt()
	{
		theCalls.HideBaronBaronessZandt();
		// Also stops the bridge sound loop and plays the final melt sound through BridgeMeltSound.
		BridgeMeltSound();
	}

	public void RingBell()
	{
		theCalls.RingBell();
	}

	public void RingBellSound()
	{
		theCalls.RingBellSound();
	}

	public void EscapeBaron()
	{
		theCalls.EscapeBaron();
	}

	public void HideWinch()
	{
		theCalls.HideWinch();
	}

	public void HideNelly()
	{
		MakeInvisible("Nelly", true);
	}

	public void GeyserSound()
	{
		DoSound("geyser");
	}

	public void DropStalag1()
	{
		theCalls.DropStalag1();
	}

	public void DropStalag2()
	{
		theCalls.DropStalag2();
	}

	public void DropStalag3()
	{
		theCalls.DropStalag3_2();
	}

	public void CalledByAnimation()
	{
		theCalls.CalledByAnimation();
	}

	public void CloseCrate()
	{
		theCalls.CloseCrate();
	}

	public void ChangeBoxSortingLayer()
	{
		theCalls.ChangeBoxSortingLayer();
	}

	public void BeamNellyToPositionWithSize(Vector3 pos, float size)
	{
		theCalls.BeamNellyToPositionWithSize(pos, size);
	}

	public void BeamAndResetNellyToPositionWithSize(Vector3 pos, float size)
	{
		theCalls.BeamAndResetNellyToPositionWithSize(pos, size);
	}

	public void BeamObjectToPositionWithSize(string objectName, Vector3 pos, float size)
	{
		theCalls.BeamObjectToPositionWithSize(objectName, pos, size);
	}

	public void MoveNellyToPosition(Vector3 pos)
	{
		// An all-zero position counts as unset, and the move is skipped. Unity's Vector3
		// inequality uses a small tolerance, so vectors very close to zero are skipped too.
		if (pos != Vector3zero)
		{
			theCalls.MoveNellyToPosition(pos);
		}
	}

	public void MoveNellyToPositionFromStart(Vector3 pos, Vector3 start)
	{
		// Skipped if either the goal or the start is all zero.
		if (pos != Vector3zero && start != Vector3zero)
		{
			theCalls.MoveNellyToPositionFromStart(pos, start);
		}
	}

	public void MoveNellyToPosition(Vector3 pos, bool clearPath)
	{
		if (pos != Vector3zero)
		{
			theCalls.MoveNellyToPosition(pos, clearPath);
		}
	}

	public void MoveNellyToAGSPosition(int x, int y, float z)
	{
		// Unlike the Vector3 forms, this has no zero check.
		theCalls.MoveNellyToAGSPosition(x, y, z);
	}

	public void MoveNellyToExactPosition(Vector3 pos)
	{
		if (pos != Vector3zero)
		{
			theCalls.MoveNellyToExactPosition(pos);
		}
	}

	public void MoveNellyToExactPositionAndSize(Vector3 pos, float size)
	{
		if (pos != Vector3zero)
		{
			theCalls.MoveNellyToExactPositionAndSize(pos, size);
		}
	}

	public void MoveNPCFromPositionToGoal(Vector3 pos, GameObject theCharacter)
	{
		if (pos != Vector3zero)
		{
			theCalls.MoveNPCFromPositionToGoal(pos, theCharacter);
		}
	}

	public void MoveNPCFromPositionToGoal(Vector3 pos, GameObject theCharacter, Vector3 start)
	{
		if (pos != Vector3zero)
		{
			// Only the goal is checked; an all-zero start is passed through unchanged.
			theCalls.MoveNPCFromPositionToGoal(pos, theCharacter, start);
		}
	}

	public void MoveNPCFromPositionToGoal(Vector3 pos, GameObject theCharacter, float size)
	{
		if (pos != Vector3zero)
		{
			theCalls.MoveNPCFromPositionToGoal(pos, theCharacter, size);
		}
	}

	public void MoveNPCFromPositionToGoalNonBlocking(Vector3 pos, GameObject theCharacter, GeneralGameQueue theQueue)
	{
		if (pos != Vector3zero)
		{
			theCalls.MoveNPCFromPositionToGoalNonBlocking(pos, theCharacter, theQueue);
		}
	}

	public void MoveNPCFromPositionToGoalNonBlocking(Vector3 pos, GameObject theCharacter, Vector3 start, GeneralGameQueue theQueue)
	{
		if (pos != Vector3zero)
		{
			theCalls.MoveNPCFromPositionToGoalNonBlocking(pos, theCharacter, start, theQueue);
		}
	}

	public void MoveNPCFromPositionToGoalNonBlocking(Vector3 pos, GameObject theCharacter, float size, GeneralGameQueue theQueue)
	{
		if (pos != Vector3zero)
		{
			theCalls.MoveNPCFromPositionToGoalNonBlocking(pos, theCharacter, size, theQueue);
		}
	}

	public void NellyLookingDirection(Vector3 coordinates)
	{
		theCalls.NellyLookingDirection(coordinates);
	}

	// Nelly looks at the given object
	public void NellyLookingDirectionTowardsObject(string whatToTurnTo)
	{
		theCalls.NellyLookingDirectionTowardsObject(whatToTurnTo);
	}

	// Nelly looks at this object
	public void NellyLookingDirectionTowardsThisObject()
	{
		GameObject go = gameObject;
		if (go != null)
		{
			Vector3 pos = go.transform.position;
			// The look target moves down by ObjectAboveGround when its magnitude exceeds 0.01. A
			// value of 0.5 lowers y by 0.5, -0.3 raises it by 0.3, and values within 0.01 of zero
			// leave the position unchanged.
			if (ObjectAboveGround > 0.01)
			{
				pos -= new Vector3(0.0f, ObjectAboveGround, 0.0f);
			} else if (ObjectAboveGround < -0.01)
			{
				pos -= new Vector3(0.0f, ObjectAboveGround, 0.0f);
			}
			
			NellyLookingDirection(pos);
		}
	}

	public void NellyAGSLookingDirection(int x, int y, float z)
	{
		theCalls.NellyAGSLookingDirection(x, y, z);
	}
	
	public void NellyLookingDirection(string whereToFace)
	{
		theCalls.NellyLookingDirection(whereToFace);
	}

	public void QueueInteractAnimation()
	{
		theCalls.QueueInteractAnimation();
	}

	public void QInteractAnim()
	{
		// The short Q-prefixed names call the same hub method as their Queue-prefixed
		// counterparts.
		theCalls.QueueInteractAnimation();
	}

	public void QueueIdleAnimation()
	{
		theCalls.QueueIdleAnimation();
	}

	public void QIdleAnim()
	{
		theCalls.QueueIdleAnimation();
	}

	public void QueueCrouchAnimation()
	{
		theCalls.QueueCrouchAnimation();
	}
	
	public void QueueHalflongCrouchAnimation()
	{
		theCalls.QueueHalflongCrouchAnimation();
	}

	public void QCrouchAnim()
	{
		theCalls.QueueCrouchAnimation();
	}

	public void QueueInteractionWithObjectAndDoAnimation(GameObject go, string theAnimation)
	{
		theCalls.QueueInteractionWithObjectAndDoAnimation(go, theAnimation);
	}

	public void QInteractionAndDoAnim(GameObject go, string theAnimation)
	{
		theCalls.QueueInteractionWithObjectAndDoAnimation(go, theAnimation);
	}

	public void QueueHalflongInteractAnimation()
	{
		theCalls.QueueHalflongInteractAnimation();
	}

	public void QHalfInteractAnim()
	{
		theCalls.QueueHalflongInteractAnimation();
	}

	public void QueueAnimationWithNameForObject(string theName, GameObject ob)
	{
		theCalls.QueueAnimationWithNameForObject(theName, ob);
	}

	public void QAnimForObject(string theName, GameObject ob)
	{
		theCalls.QueueAnimationWithNameForObject(theName, ob);
	}

	public void QueueAnimationWithNameForObjectName(string anim, string ob)
	{
		theCalls.QueueAnimationWithNameForObjectName(anim, ob);
	}

	public void QueueAnimationWithNameForObjectNameInQueue(string anim, string ob, GeneralGameQueue theQueue)
	{
		theCalls.QueueAnimationWithNameForObjectName(anim, ob, theQueue);
	}

	public void QAnimForObjectNameInQ(string anim, string ob, GeneralGameQueue theQueue)
	{
		theCalls.QueueAnimationWithNameForObjectName(anim, ob, theQueue);
	}

	public void QAnimForObjectName(string anim, string ob)
	{
		theCalls.QueueAnimationWithNameForObjectName(anim, ob);
	}

	public void QueueAnimationWithNameForObject(string theName, GameObject ob, bool setToIdleFirst)
	{
		theCalls.QueueAnimationWithNameForObject(theName, ob, setToIdleFirst);
	}

	public void QAnimForObject(string theName, GameObject ob, bool setToIdleFirst)
	{
		theCalls.QueueAnimationWithNameForObject(theName, ob, setToIdleFirst);
	}

	public void QueueAnimationForProtagonist(string theName)
	{
		theCalls.QueueAnimationForProtagonist(theName);
	}

	public void QAnimForProtagonist(string theName)
	{
		theCalls.QueueAnimationForProtagonist(theName);
	}

	public void QueueLevelLoad(int l)
	{
		theCalls.QueueLevelLoad(l);
	}

	public void QueueWhiteLevelLoad(int l)
	{
		theCalls.QueueWhiteLevelLoad(l);
	}

	public void QLevelLoad(int l)
	{
		theCalls.QueueLevelLoad(l);
	}

	public void QueueMakeVisible(MoveObject go)
	{
		theCalls.QueueMakeVisible(go);
	}

	public void QMakeVisible(MoveObject go)
	{
		theCalls.QueueMakeVisible(go);
	}

	public void QueueMakeInvisible(MoveObject go)
	{
		theCalls.QueueMakeInvisible(go);
	}

	public void QMakeInvisible(MoveObject go)
	{
		theCalls.QueueMakeInvisible(go);
	}

	public void QueueMakeVisibleByName(string theName)
	{
		theCalls.QueueMakeVisibleByName(theName);
	}

	public void QMakeVisibleByName(string theName)
	{
		theCalls.QueueMakeVisibleByName(theName);
	}

	public void QueueMakeOnlyVisibleByName(string theName)
	{
		theCalls.QueueMakeOnlyVisibleByName(theName);
	}

	public void QMakeOnlyVisibleByName(string theName)
	{
		theCalls.QueueMakeOnlyVisibleByName(theName);
	}

	public void QueueMakeInvisibleByName(string theName)
	{
		theCalls.QueueMakeInvisibleByName(theName);
	}

	public void QMakeInvisibleByName(string theName)
	{
		theCalls.QueueMakeInvisibleByName(theName);
	}

	public void QueueMakeOnlyInvisibleByName(string theName)
	{
		theCalls.QueueMakeOnlyInvisibleByName(theName);
	}

	public void QMakeOnlyInvisibleByName(string theName)
	{
		theCalls.QueueMakeOnlyInvisibleByName(theName);
	}

	public void QueueDoDialogue(string dn)
	{
		theCalls.QueueDoDialogue(dn);
	}

	public void QDoDialogue(string dn)
	{
		theCalls.QueueDoDialogue(dn);
	}

	public void QueueDoDialogue(string dn, int chapter)
	{
		theCalls.QueueDoDialogue(dn, chapter);
	}

	public void QDoDialogue(string dn, int chapter)
	{
		theCalls.QueueDoDialogue(dn, chapter);
	}

	public void QueueDoDialogue(string dn, int chapter, float duration)
	{
		theCalls.QueueDoDialogue(dn, chapter, duration);
	}

	public void QDoDialogue(string dn, int chapter, float duration)
	{
		theCalls.QueueDoDialogue(dn, chapter, duration);
	}

	public void QueueSetFlag(string toSet, bool value = true)
	{
		theCalls.QueueSetFlag(toSet, value);
	}

	public void QSetFlag(string toSet, bool value)
	{
		theCalls.QueueSetFlag(toSet, value);
	}

	public void QueueSetTutorialNote(string theNote)
	{
		theCalls.QueueSetTutorialNote(theNote);
	}

	public void QSetTutorialNote(string theNote)
	{
		theCalls.QueueSetTutorialNote(theNote);
	}

	// Callers that pass more pass 0 (and false): the line is queued the same way.
	public void QueueDisplayStringWithNumber(int theNumber, float wait = 0.0F, bool noWait = false)
	{
		theCalls.QueueDisplayStringWithNumber(theNumber);
	}

	public void QueueDisplayStringWithNumberNoWait(int theNumber)
	{
		theCalls.QueueDisplayStringWithNumberNoWait(theNumber);
	}

	public void QDisplayString(int theNumber)
	{
		theCalls.QueueDisplayStringWithNumber(theNumber);
	}
	
	public void QueueDisplayRandom(int first, int last)
	{
		theCalls.QueueDisplayRandom(first, last);
	}
	
	public void QDisplayRandom(int first, int last)
	{
		QueueDisplayRandom(first, last);
	}

	public void QueueDisplayString(KeyValuePair<int, string> ts)
	{
		theCalls.QueueDisplayString(ts);
	}

	public void QDisplayString(KeyValuePair<int, string> ts)
	{
		theCalls.QueueDisplayString(ts);
	}

	public void QueueDisplayStrings(List<KeyValuePair<int, string>> toBeDisplayed)
	{
		// Entries with null or empty text are skipped. The rest go to DisplayString one at a time,
		// in list order.
		foreach (KeyValuePair<int, string> kv in toBeDisplayed)
		{
			if (!string.IsNullOrEmpty(kv.Value))
			{
				DisplayString(kv);
			}
		}
	}
	
	public void QDisplayStrings(List<KeyValuePair<int, string> > toBeDisplayed)
	{
		QueueDisplayStrings(toBeDisplayed);
	}

	public void QueueInvokeInFunctionCalls(string functionName)
	{
		// Null or empty names are ignored before they reach the hub.
		if (!string.IsNullOrEmpty(functionName))
		{
			theCalls.QueueInvokeInFunctionCalls(functionName);
		}
	}

	public void QInvokeFunctionCalls(string functionName)
	{
		if (!string.IsNullOrEmpty(functionName))
		{
			theCalls.QueueInvokeInFunctionCalls(functionName);
		}
	}

	public void QueueInvokeInThisObject(string functionName, float wait = 0.0F)
	{
		// GetComponent returns one ObjectInteractive on this GameObject. When several are
		// attached, it need not be this instance.
		ObjectInteractive myScript = gameObject.GetComponent<ObjectInteractive>();
		if (myScript != null)
		{
			theCalls.QueueInvokeInObjectsFunction(functionName, myScript);
		}
	}
	
	public void QueueInvokeInThisObjectInQueue(string functionName, GeneralGameQueue theQueue)
	{
		ObjectInteractive myScript = gameObject.GetComponent<ObjectInteractive>();
		if (myScript != null)
		{
			theCalls.QueueInvokeInObjectsFunctionInQueue(functionName, myScript, theQueue);
		}
	}

	public void QInvokeInOI(string functionName)
	{
		ObjectInteractive myScript = gameObject.GetComponent<ObjectInteractive>();
		if (myScript != null)
		{
			theCalls.QueueInvokeInObjectsFunction(functionName, myScript);
		}
	}
	
	public void QueueWait(float seconds)
	{
		// Passes a null queue, whereas QueueWaitInQueue passes the caller's queue.
		theCalls.QueueWait(seconds, null);
	}

	public void QueueWaitInQueue(float seconds, GeneralGameQueue theQueue)
	{
		theCalls.QueueWait(seconds, theQueue);
	}

	public void QWait(float seconds)
	{
		theCalls.QueueWait(seconds, null);
	}

	public void QWaitInQ(float seconds, GeneralGameQueue theQueue)
	{
		theCalls.QueueWait(seconds, theQueue);
	}

	public void QueueClockWipeOut(float t)
	{
		theCalls.QueueClockWipeOut(t);
	}

	public void QClockWipeOut(float t)
	{
		theCalls.QueueClockWipeOut(t);
	}

	public void QueueClockWipeIn(float t)
	{
		theCalls.QueueClockWipeIn(t);
	}

	public void QClockWipeIn(float t)
	{
		theCalls.QueueClockWipeIn(t);
	}

	public void QueueWipe(string type, float time, bool fadeIn)
	{
		// The last argument passed to the hub is always false here.
		theCalls.QueueWipe(type, time, fadeIn, false);
	}

	public void QWipe(string type, float time, bool fadeIn)
	{
		theCalls.QueueWipe(type, time, fadeIn, false);
	}

	public void QueueBlockInputForSeconds(float s)
	{
		theCalls.QueueBlockInputForSeconds(s);
	}

	public void QBlockInput(float s)
	{
		theCalls.QueueBlockInputForSeconds(s);
	}

	public void QueueBlockTouchEvent()
	{
		// Unlike the other wrappers, this refreshes theCalls from the persistent object on every
		// call. It does nothing if that object or component is missing, so it works before Awake
		// has cached the hub.
		if (persist == null)
		{
			persist = GameObject.FindGameObjectWithTag("PersistentTag");
		}
		if (persist != null)
		{
			theCalls = persist.GetComponent<FunctionCalls> ();
			if (theCalls != null)
			{
				theCalls.QueueBlockTouchEvent();
			}
		}
	}

	public void QBlockTouch()
	{
		if (persist == null)
		{
			persist = GameObject.FindGameObjectWithTag("PersistentTag");
		}
		if (persist != null)
		{
			theCalls = persist.GetComponent<FunctionCalls> ();
			if (theCalls != null)
			{
				theCalls.QueueBlockTouchEvent();
			}
		}
	}

	public void QueueUnblockTouchEvent()
	{
		// Uses the cached hub directly. TouchedByUser calls this after Interact, and the base
		// Interact calls it too.
		theCalls.QueueUnblockTouchEvent();
	}

	public void QUnblockTouch()
	{
		theCalls.QueueUnblockTouchEvent();
	}

	public void QueueMoveCamera(Vector3 cameraGoesTo)
	{
		theCalls.QueueMoveCamera(cameraGoesTo);
	}

	public void QMoveCamera(Vector3 cameraGoesTo)
	{
		theCalls.QueueMoveCamera(cameraGoesTo);
	}

	public void QueueMoveCamera(Vector3 cameraGoesTo, float inTime)
	{
		theCalls.QueueMoveCamera(cameraGoesTo, inTime);
	}

	public void QMoveCamera(Vector3 cameraGoesTo, float inTime)
	{
		theCalls.QueueMoveCamera(cameraGoesTo, inTime);
	}

	public void QueueBeamCamera(Vector3 cameraGoesTo)
	{
		// A beam is a camera move with a duration of 0.
		theCalls.QueueMoveCamera(cameraGoesTo, 0.0f);
	}

	public void QBeamCamera(Vector3 cameraGoesTo)
	{
		theCalls.QueueMoveCamera(cameraGoesTo, 0.0f);
	}

	public void QueueMoveCameraToNelly(float inTime)
	{
		theCalls.QueueMoveCameraToNelly(inTime);
	}

	public void QMoveCameraToNelly(float inTime)
	{
		theCalls.QueueMoveCameraToNelly(inTime);
	}

	public void QueueBlockCameraHorizontal()
	{
		theCalls.QueueBlockCameraHorizontal();
	}

	public void QueueBlockCameraVertical()
	{
		theCalls.QueueBlockCameraVertical();
	}

	public void QueueBlockCameraMovements()
	{
		theCalls.QueueBlockCameraMovements();
	}

	public void QueueUnblockCameraMovements()
	{
		theCalls.QueueUnblockCameraMovements();
	}

	public void QueueMoveObjectToPosition(string theObjectsName, Vector3 goal, float timer)
	{
		theCalls.QueueMoveObjectToPosition(theObjectsName, goal, timer);
	}

	public void QueueMoveObjectToPositionBlocking(string theObjectsName, Vector3 goal, float timer)
	{
		theCalls.QueueMoveObjectToPositionBlocking(theObjectsName, goal, timer);
	}

	public void QueueMoveObjectToPosition(string theObjectsName, Vector3 goal, float timer, float size)
	{
		theCalls.QueueMoveObjectToPosition(theObjectsName, goal, timer, size);
	}

	public void QMoveObject(string theObjectsName, Vector3 goal, float timer)
	{
		theCalls.QueueMoveObjectToPosition(theObjectsName, goal, timer);
	}

	public void QueueBeamObjectToPosition(string theObjectsName, Vector3 goal)
	{
		theCalls.QueueBeamObjectToPosition(theObjectsName, goal);
	}

	public void QBeamObject(string theObjectsName, Vector3 goal)
	{
		theCalls.QueueBeamObjectToPosition(theObjectsName, goal);
	}
	
	public void QueueBeamObjectToPositionWithSize(string theObjectsName, Vector3 goal, float size)
	{
		theCalls.QueueBeamObjectToPositionWithSize(theObjectsName, goal, size);
	}

	public void QBeamObjectWithSize(string theObjectsName, Vector3 goal, float size)
	{
		QueueBeamObjectToPositionWithSize(theObjectsName, goal, size);
	}

	public void QueueBeamAndResetNellyToPositionWithSize(Vector3 pos, float size)
	{
		theCalls.QueueBeamAndResetNellyToPositionWithSize(pos, size);
	}

	public void QBeamAndResetNellyWithSize(Vector3 pos, float size)
	{
		theCalls.QueueBeamAndResetNellyToPositionWithSize(pos, size);
	}

	public void QueueDoSoundEffect(string sn)
	{
		theCalls.QueueDoSoundEffect(sn);
	}

	public void QSoundEffect(string sn)
	{
		theCalls.QueueDoSoundEffect(sn);
	}

	public void QueueDoSoundEffect(string sn, bool wait)
	{
		theCalls.QueueDoSoundEffect(sn, wait);
	}

	public void QSoundEffect(string sn, bool wait)
	{
		theCalls.QueueDoSoundEffect(sn, wait);
	}

	public void QueueDoSoundEffect(string sn, string source)
	{
		theCalls.QueueDoSoundEffect(sn, source);
	}

	public void QSoundEffect(string sn, string source)
	{
		theCalls.QueueDoSoundEffect(sn, source);
	}

	public void QueueDoSoundEffect(string sn, bool wait, string source)
	{
		theCalls.QueueDoSoundEffect(sn, wait, source);
	}

	public void QSoundEffect(string sn, bool wait, string source)
	{
		theCalls.QueueDoSoundEffect(sn, wait, source);
	}

	public void QueueDoSoundEffect(string sn, bool wait, bool withInteract)
	{
		theCalls.QueueDoSoundEffect(sn, wait, withInteract);
	}

	public void QueueDoSoundEffect(string sn, bool wait, bool withInteract, string source)
	{
		theCalls.QueueDoSoundEffect(sn, wait, withInteract, source);
	}

	public void QueueDoInteractWithSoundEffect(string sn)
	{
		// Queues the sound without waiting and with the interact flag set.
		theCalls.QueueDoSoundEffect(sn, false, true);
	}

	public void QSoundEffect(string sn, bool wait, bool withInteract, string source)
	{
		theCalls.QueueDoSoundEffect(sn, wait, withInteract, source);
	}
	
	public void QueuePlaySoundFromAudioFolder(string sn)
	{
		theCalls.QueuePlaySoundFromAudioFolder(sn);
	}

	public void QueueShowOverlay(string overlayName)
	{
		theCalls.QueueShowOverlay(overlayName);
	}

	public void QOverlay(string overlayName)
	{
		theCalls.QueueShowOverlay(overlayName);
	}

	public void ChangeTagOfObject(string objectName, string tagName)
	{
		theCalls.ChangeTagOfObject(objectName, tagName);
	}

	public void QueueDoSynchronizedAnims(string firstObj, string secondObj, 
		string firstAnimName, string secondAnimName, float additionalDelay)
	{
	  theCalls.QueueDoSynchronizedAnims(firstObj, secondObj, firstAnimName, 
			secondAnimName, additionalDelay);
}

	// Change Offset of a characters Speechbubble and its nipple
	public void ChangeOffsetOfSpeechbubble(Vector2 offset, string character, float nippleOffset)
	{
		theCalls.ChangeOffsetOfSpeechbubble(offset, character, nippleOffset);
	}

	public void ReverseSpeechbubbleOffset()
	{
		// Mirrors the bubble horizontally. Only x of the offset flips, so (0.4, 1.2) becomes
		// (-0.4, 1.2), and a zero offset is left alone. The nipple offset flips when its magnitude
		// is above 0.01.
		if (OffsetForSpeechBubble != Vector2.zero)
		{
			OffsetForSpeechBubble.x = -OffsetForSpeechBubble.x;
		}
		if (Math.Abs(OffsetNippleBy) > 0.01f)
		{
			OffsetNippleBy = -OffsetNippleBy;
		}
	}

	public void QueueReverseSpeechBubble(string character)
	{
		theCalls.QueueReverseSpeechBubble(character);
	}

	public void QueueOffsetSpeechBubble(string character, Vector2 newOffset)
	{
		theCalls.QueueOffsetSpeechBubble(character, newOffset);
	}

	public void QueueChangeActiveSide(string character, string toChangeTo)
	{
		theCalls.QueueChangeActiveSide(character, toChangeTo);
	}

	public void ChangeBubbleSideTo(string bubbleDirection)
	{
		activeSide = bubbleDirection;
	}


	public void SwitchSebastian(bool animated, string animation = "")
	{
		theCalls.SwitchSebastian(animated, animation);
	}

	public void BeamSebastianToAnimPosition()
	{
		// Sets the Beam flag on SebContainer's TheSebastianScript. Nothing happens if either the
		// object or the script is missing.
		GameObject sebastianContainer = theCalls.GameObjectFind("SebContainer");
		if (sebastianContainer)
		{
			TheSebastianScript script = sebastianContainer.GetComponent<TheSebastianScript>();
			if (script)
			{
				script.Beam = true;
			}
		}
	}
	
	public void BeamSebastianToAnimPosition2()
	{
	}

	public void MoveSebastiansColliderToAnimPos()
	{
		// Works the same way as BeamSebastianToAnimPosition, but sets ContainerMove instead of
		// Beam.
		GameObject sebastianContainer = theCalls.GameObjectFind("SebContainer");
		if (sebastianContainer)
		{
			TheSebastianScript script = sebastianContainer.GetComponent<TheSebastianScript>();
			if (script)
			{
				script.ContainerMove = true;
			}
		}
	}

	public void QueueDoStepBackwardsToPositionWithSize(Vector3 pos, float size, float duration = 0.5f)
	{
		theCalls.QueueDoStepBackwardsToPositionWithSize(pos, size, duration);
	}

	public void QueueSetBackgroundPositionValues(Vector3 value)
	{
		theCalls.QueueSetBackgroundPositionValues(value);
	}

	public void QueueGeneralGive(string firstActor, 
		string secondActor,
		string firstActorsAnimation,
		string secondActorsAnimation,
		float delayBetweenAnimations,
		Vector3 startPosNelly,
		Vector3 endPosNelly,
		float endSizeNelly,
		string directionDuringTransaction,
		string directionAfterwards)
	{
	  theCalls.QueueGeneralGive(firstActor, secondActor, firstActorsAnimation, 
		  secondActorsAnimation, delayBetweenAnimations, startPosNelly, endPosNelly, 
		  endSizeNelly, directionDuringTransaction, directionAfterwards);
	}
	
	public void ActivateAlarmLights()
	{
		theCalls.ActivateAlarmLights();
	}
	
	public void DeactivateAlarmLights()
	{
		theCalls.DeactivateAlarmLights();
	}

	public bool PositionIsCloseToPoint(GameObject ob, Vector3 pos)
	{
		Vector3 gp = ob.transform.position;
		// Might be a GameObject which may never move!
		MoveObject mo = ob.GetComponent<MoveObject>();
		
		// An object with a MoveObject that is not suspended always counts as not close, whatever
		// its position. Objects without a MoveObject, or with a suspended one, are compared by
		// position.
		if (mo && !mo.GetSuspended()) 
		{
			return false;
		}
		
		// Compares only x and y, each within 0.05. (1.00, 2.00, 5) is close to (1.04, 1.97, 0) but
		// not to (1.06, 2.00, 0).
		if (Math.Abs(gp.x - pos.x) < 0.05f && Math.Abs(gp.y - pos.y) < 0.05f)
		{
			return true;
		}
		return false;
	}

	// Show the box of the book in the secretvault
	public void ShowBook()
	{
		MakeVisible("Book");
	}

	public void ShawHitTable()
	{
		DoSound("coins_drop", "Shaw");
		// Coins appear only when coinsFloor is exactly 3 (CoinsA) or 6 (CoinsB); other values only
		// play the sound. coinsCollected is cleared in every case.
		int coinsFloor = GetValueForSetting("coinsFloor");
		if (coinsFloor == 3) {
			MakeVisible("CoinsA");
			DoAnimationForObject("Interact", "CoinsA");
		} else if (coinsFloor == 6) {
			MakeVisible("CoinsB");
			DoAnimationForObject("Interact", "CoinsB");
		}
		SetFlag("coinsCollected", false);
	}

	public void DoCatSound()
	{
		DoSound("cat_run_stereo", "Trilby");
	}

	public void CoffeMachineAppearSound()
	{
		// Sets the coffee machine's sorting order to 30 before its landing sound, and hides
		// TSMagazine in the same step.
		theCalls.SetSortingLayerOrder(30, theCalls.GameObjectFind("CoffeeMachine"));
		DoSound("coffee_machine_thud", "CoffeeMachine");
		MakeInvisible("TSMagazine", true);
	}

	public void DrillingSound()
	{
		DoSound("corkscrew", "Crate");
	}

	public void BalloonSound()
	{
		DoSound("coot_balloon", "Sebastian");
	}

	public void DoSebastianFlapSounds()
	{
		theCalls.DoSebastianFlapSounds();
	}

	public void StopSebastianFlapSounds()
	{
		theCalls.StopSebastianFlapSounds();
	}

	public void DoSingleFlapSebastian()
	{
		// n is 1 to 3 and picks one of the three flap sounds on the Sebastian source.
		int n = UnityEngine.Random.Range(1, 4);
		if (n == 4) {
			n = 3;
		}
		switch (n)
		{
			case 1: DoSound("coot_flap1", "Sebastian"); break;
			case 2: DoSound("coot_flap2", "Sebastian"); break;
			case 3: DoSound("coot_flap3", "Sebastian"); break;
		}
	}

	public void LandSebastian()
	{
		theCalls.LandSebastian();
	}

	public void ClinkSound()
	{
		theCalls.DoSound("glass_clink", "Lucky");
	}

	public void PourSound()
	{
		theCalls.DoSound("drink_pour", "Lucky");
	}

	public void DoGunshotRange()
	{
		DoSound("shoot_gun", "MGFG");
	}

	public void HitGunshotRange()
	{
		DoSound("shoot_hit_metal2", "MGBG");
	}

	public void FailGunshotRange()
	{
		DoSound("shoot_hit_metal3", "MGBG");
	}

	public void BGGunshotRange()
	{
		DoSound("shoot_hit_metal1", "MGBG");
	}

	public void DoGunshotVolcano()
	{
		// n is 1 to 4, so gunshot_1 to gunshot_4 play on the Baron source. FireShot also reaches
		// this method.
		int n = UnityEngine.Random.Range(1, 5);
		if (n == 5) {
			n = 4;
		}
		DoSound("gunshot_" + n, "Baron");
	}

	public void MatchSound()
	{
		theCalls.DoSound("match_strike", "Zandt");
	}

	public void MugSound()
	{
		theCalls.DoSound("mug_bar", "Rehab");
	}

	public void RopeLadderSound()
	{
		theCalls.DoSound("ropeladder", "Ropeladder");
	}

	public void PlopSound()
	{
		theCalls.PlopSound();
	}

	public void QueuePlop()
	{
		theCalls.QueuePlop();
	}

	public void DoSqueak()
	{
		DoSound("toy_squeak", "Activate");
	}

	public void LiftTeacup()
	{
		DoSound("teacup_up", "Professor");
	}

	public void SetTeacupDown()
	{
		DoSound("teacup_down", "Professor");
	}

	public void DoDoorSound()
	{
		theCalls.DoDoorSound();
	}

	public void QueueDoDoorSound()
	{
		theCalls.QueueDoDoorSound();
	}

	public void HelgaWrestle()
	{
		DoSound("wrestle_impact", "Helga");
	}

	public void DoWatch()
	{
		theCalls.ActivateSoundLoop("Zandt");
	}

	public void StopWatch()
	{
		theCalls.DeactivateSoundLoop("Zandt");
	}

	public void LightingCandle()
	{
		SetFlag("lightingCandle", true);
	}

	public void UnLightingCandle()
	{
		SetFlag("lightingCandle", false);
	}

	public void DoIceCrackSound()
	{
		DoSound("ice_crack", "Iceblock");
	}

	public void PeckWoodSound()
	{
		// n is 1 to 6, picking peck_wood_1 to peck_wood_6 on the Path source.
		int n = UnityEngine.Random.Range(1, 7);
		if (n == 7) {
			n = 6;
		}
		DoSound("peck_wood_" + n, "Path");
	}

	public void SnoreSoundShanty()
	{
		// n is 1 to 8, so snore_9 is never picked here; only the wake variants play it.
		int n = UnityEngine.Random.Range(1, 9);
		if (n == 9) {
			n = 8;
		}
		DoSound("snore_" + n, "Drunks");
	}

	public void SnoreSoundWakeShanty()
	{
		DoSound("snore_9", "Drunks");
	}

	public void SnoreSoundJunk()
	{
		int n = UnityEngine.Random.Range(1, 9);
		if (n == 9) {
			n = 8;
		}
		DoSound("snore_" + n, "Chang");
	}

	public void SnoreSoundWakeJunk()
	{
		DoSound("snore_9", "Chang");
	}

	public void CardMoveSound()
	{
		// n is 1 to 4, picking card_move_1 to card_move_4 on the MG source.
		int n = UnityEngine.Random.Range(1, 5);
		if (n == 5) {
			n = 4;
		}
		DoSound("card_move_" + n, "MG");
	}

	public void CardPlayWalkSSound()
	{
		int n = UnityEngine.Random.Range(1, 4);
		if (n == 4) {
			n = 3;
		}
		DoSound("card_play_" + n, "MG");
	}

	public void GrabberMoveSound()
	{
		int n = UnityEngine.Random.Range(1, 5);
		if (n == 5) {
			n = 4;
		}

		DoSound("grabber_move_" + n, "MG");
	}

	public void CardPlayGroatHSound()
	{
		int n = UnityEngine.Random.Range(1, 4);
		if (n == 4) {
			n = 3;
		}
		DoSound("card_play_" + n, "Privateer");
	}

	public void SnoreBaron()
	{
		// n is 1 to 5, picking snore_baron_1 to snore_baron_5.
		int n = UnityEngine.Random.Range(1, 6);
		if (n == 6) {
			n = 5;
		}
		DoSound("snore_baron_" + n, "BedOccupied");
	}

	public void SniffSound()
	{
		DoSound("sniff_1", "Fat");
	}

	public void CootSqueezeSound()
	{
		DoSound("coot_squeeze", "Fat");
	}

	public void SlideIceBlockSound()
	{
		DoSound("slide_ice_block", "Iceblock");
	}

	public void AndersEatSound()
	{
		int n = UnityEngine.Random.Range(1, 4);
		if (n == 4) {
			n = 3;
		}
		DoSound("anders_eat_" + n, "Anders");
	}

	public void AndersLickSound()
	{
		DoSound("finger_lick", "Anders");
	}

	public void SnoreSoundVogel()
	{
		int n = UnityEngine.Random.Range(1, 9);
		if (n == 9) {
			n = 8;
		}
		DoSound("snore_" + n, "Conch");
	}

	public void DoBulletRicochetSound()
	{
		// n is 1 or 2. The name has no underscore before the number, as in bullet_ricochet2, and
		// no source is given.
		int n = UnityEngine.Random.Range(1, 3);
		if (n == 3) {
			n = 2;
		}
		DoSound("bullet_ricochet" + n);
	}

	public void ActivateMeltingSounds()
	{
		theCalls.ActivateSoundLoop("Bridge");
	}

	public void BridgeMeltSound()
	{
		// Stops the Bridge loop before the one-shot melt sound on Bridge2Sound.
		theCalls.DeactivateSoundLoop("Bridge");
		DoSound("bridge_melt3", "Bridge2Sound");
	}

	public void DoDisappearSound()
	{
		theCalls.DoSound("lucas_run_stereo");
	}

	public void VillainsFallSound()
	{
		DoSound("villains_fall", "Zandt");
}

	public void ActivateExitToLevel(string exitName, int toLevel)
	{
		theCalls.ActivateExitToLevel(exitName, toLevel);
	}

	public void DeactivateExitToLevel(string exitName)
	{
		theCalls.DeactivateExitToLevel(exitName);
	}

	public void SetReverbFilter(string filtername)
	{
		theCalls.SetReverbFilter(filtername);
	}

	public UnityEngine.AudioReverbPreset GetPresetForString(string tn)
	{
		return theCalls.GetPresetForString(tn);
	}

	public void CheckBoardPosition(Vector3 pos)
	{
		theCalls.CheckBoardPosition(pos);
	}

	public void CrateCloseSound()
	{
		DoSound("door_slam");
	}

	public void QueueShowInventoryTutorial()
	{
		// Shows the tutorial at once if InvTutSeen is unset. This method does not set that flag.
		if (!GetFlag("InvTutSeen"))
		{
			TutorialManager.ShowTutorial("InvTut");
		}
	}

	//New achievements
	public void ReportAchievement(string aName)
	{
		theCalls.ReportAchievement(aName);
	}

	public void QueueReportAchievement(string aName)
	{
		theCalls.QueueReportAchievement(aName);
	}

	public void SwitchSebastiansColiderTo10()
	{
		// Changes the sorting order of the renderer on the object named Sebastian, and expects
		// that object to have a Renderer.
		GameObject sebastian = theCalls.GameObjectFind("Sebastian");
		if (sebastian)
		{
			sebastian.GetComponent<Renderer>().sortingOrder = 10;
		}
	}

	public void SwitchSebastiansColiderTo50()
	{
		GameObject sebastian = theCalls.GameObjectFind("Sebastian");
		if (sebastian)
		{
			sebastian.GetComponent<Renderer>().sortingOrder = 50;
		}
	}

	public void CheckAllTreehouseGoods()
	{
		bool reportAchiev = false;
		// All seven examined flags must be set, and && stops reading at the first unset one. The
		// achievement is queued on each call once all seven are set.
		reportAchiev = GetFlag("TreehouseExaminedBust") && GetFlag("TreehouseExaminedGrail") && GetFlag("TreehouseExaminedLitter") && GetFlag("TreehouseExaminedPaintings") && GetFlag("TreehouseExaminedPianola") && GetFlag("TreehouseExaminedSink") && GetFlag("TreehouseExaminedSled");
		if (reportAchiev)
		{
			QueueReportAchievement("Hidden Object");
		}
	}

	public void CheckAllGravestones()
	{
		bool reportAchiev = false;
		// Follows the same pattern with the three gravestone flags.
		reportAchiev = GetFlag("fancyGravestoneRead") && GetFlag("flimsyGravestoneRead") && GetFlag("smallGravestoneRead");
		if (reportAchiev)
		{
			QueueReportAchievement("Headstones");
		}
	}
	
	
	public void DoResetNellysSize(float size)
	{
		theCalls.DoResetNellysSize(size);
	}
	
	public void MakeScrollInvisible()
	{
		MakeInvisible("NewScroll", true);
	}
	
	public void MakeScrollVisible()
	{
		MakeVisible("NewScroll");
	}
	
	public void MakeStandardScrollInvisible()
	{
		MakeInvisible("DroppedScroll", true);
		DoAnimationForObject("SecondModifiedInteract", "DroppedScroll");
	}
	
	public void MakeStandardScrollVisible()
	{
		DoAnimationForObject("Interact", "DroppedScroll");
		MakeVisible("DroppedScroll");
	}

	public void BaronComeBackSound()
	{
		DoSound("baron_come_back");
	}

	// After the Gloomholm happening, we make Mono disappear and appear somewhere else	
	public void MoveMonoOutInGloomholm()
	{
		theCalls.MoveMonoOutInGloomholm();
	}
	
	public void MakeElMonoInvisible()
	{
		theCalls.MakeElMonoInvisible();
	}
	
	public void VentBlastSound()
	{
		DoSound("steam_intense", "Bridge");
	}

	public void BumpOnHead()
	{
		theCalls.BumpOnHead();
	}
	
	public void EnableHotspotForObjectName(string tn)
	{
		// Finds the object by name through the hub and clears DontShowHotspot on its
		// ObjectInteractive. A missing object or component is ignored. DisableHotspotForObjectName
		// does the reverse.
		GameObject go = theCalls.GameObjectFind(tn);
		
		if (go)
		{
			ObjectInteractive script = go.GetComponent<ObjectInteractive>();
			if (script)
			{
				script.DontShowHotspot = false;
			}
		}
	}

	public void DisableHotspotForObjectName(string tn)
	{
		GameObject go = theCalls.GameObjectFind(tn);
		
		if (go)
		{
			ObjectInteractive script = go.GetComponent<ObjectInteractive>();
			if (script)
			{
				script.DontShowHotspot = true;
			}
		}
	}

	public void MakeNellyVisibleInVolcano()
	{
		MakeVisible("Nelly");
	}

	public void MakeNellyInVisibleInVolcano()
	{
		MakeInvisible("Nelly", true);
	}

	public void MakeVisiblePlug()
	{
		theCalls.MakeVisiblePlug();
	}

	public void DoBreakGlassSound()
	{
		DoSound("break_glass", "Washing Butt");
	}



	public void SaveCandle()
	{
		Animate("Candle", "Idle");
	}

	public void NellyEat()
	{
		DoAnimationForObject("Eat", "Nelly");
	}

	public void StalacHit()
	{
		theCalls.StalacHit();
	}

	public void SortSebToTwelve()
	{
		theCalls.SortSebToTwelve();
	}
	
	public void SortSebToOne()
	{
		theCalls.SortSebToOne();
	}

	public void DoRackhamSound()
	{
		// n is 1 or 2, picking rackham_work_1 or rackham_work_2 on the Rackham source.
		int n = UnityEngine.Random.Range(1, 3);
		if (n == 3) {
			n = 2;
		}
		DoSound("rackham_work_" + n, "Rackham");
	}
}
