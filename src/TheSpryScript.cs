using System;
using System.Collections.Generic;
using UnityEngine;


/// <summary> This is the class that controls Spry's guitar playing and singing. </summary>
public class TheSpryScript : ObjectInteractive {

	/// <summary> The presentation options of the guitar, animations in this context. </summary>
	public enum activeState {
		Singing, Playing, Talking, Static, Nothing
	};

	/// <summary>
	/// Audio clock sampled once per FixedUpdate; every queue time is on this clock, not Time.time,
	/// so PlayScheduled lines up exactly.
	/// </summary>
	private double dspTime;
	private double firstDspTime;
	private double nextEventTime;
	/// <summary>
	/// Items are enqueued in ascending StartTime order and consumed strictly in order; nothing
	/// re-sorts them.
	/// </summary>
	private Queue<SpryQueueItem> SpryItemQueue = new Queue<SpryQueueItem>();
	private SpryQueueItem toPlay;
	private string currentSongName = string.Empty;
	private AudioSource[] audioSources;
	/// <summary>
	/// Index into audioSources, toggled 0/1 so consecutive clips alternate between two sources and
	/// a scheduled start never cuts the one still playing.
	/// </summary>
	private int flip;
	private string language;
	private activeState currentState;
	private bool prepareFlipOfAnimation;
	private double flipAnimationAt;
	private int pushSubtitle;
	private SpriteRenderer singingRend;
	private SpriteRenderer playingRend;
	private SpriteRenderer talkingRend;
	private AnimationPicker singingPicker;
	private AnimationPicker playingPicker;
	private AnimationPicker talkingPicker;
	private AudioClip theVamp;
	private bool preparing;
	private bool stopping;
	/// <summary>
	/// Set when an overlay interrupted playback; FixedUpdate uses it to restart the sequence once
	/// stopping has been cleared and the overlay has closed.
	/// </summary>
	private bool breaked;

	/// <summary> Fetches the renderers and the animation controllers from the respective gameobjects. </summary>
	private void InitializeSpryObjects() {
		var singingSpry = theCalls.GameObjectFind("SingingSpry");
		var playingSpry = theCalls.GameObjectFind("PlayingSpry");
		var mainSpry = theCalls.GameObjectFind("Spry");
		// mainSpry is not checked; if "Spry" is absent while the other two exist, the talking
		// lookups throw.
		if (singingSpry && playingSpry) {
			singingPicker = singingSpry.GetComponent<AnimationPicker>();
			playingPicker = playingSpry.GetComponent<AnimationPicker>();
			talkingPicker = mainSpry.GetComponent<AnimationPicker>();
			singingRend = singingSpry.GetComponent<SpriteRenderer>();
			playingRend = playingSpry.GetComponent<SpriteRenderer>();
			talkingRend = mainSpry.GetComponent<SpriteRenderer>();
		}
	}

	/// <summary> Initializes animation controllers and renderers, collects all AudioSources in the scene, and calls the preparation methods. </summary>
	private void Start() {
		// Includes any AudioSource on this object itself; FixedUpdate indexes 0 and 1 and BreakNow
		// treats index 0 specially, so at least two sources are needed.
		audioSources = gameObject.GetComponentsInChildren<AudioSource>();
		language = PersistentScript.GetStaticAudioLanguage();
		InitializeSpryObjects();
		if (singingPicker && playingPicker) {
			singingPicker.ChangeAnimationState("ModifiedInteract");
			playingPicker.ChangeAnimationState("SecondModifiedInteract");
			singingRend.enabled = false;
			playingRend.enabled = false;
			talkingRend.enabled = true;
		}
		currentState = activeState.Nothing;
		firstDspTime = AudioSettings.dspTime;
		PrepareSequence();
	}


	/// <summary> Adds a fixed play sequence (possible based on game-won-status, which can be replayed on demand). </summary>
	public void PrepareSequence() {
		// Input is blocked while the first items are queued, which start 2.5 s from now.
		theCalls.BlockInputForSeconds(3f);
		if (!GetFlag("sprySingingFolk")) {
			PrepareSequence(string.Empty);
		} else {
			PrepareWinSequence();
		}		
	}

	public void PrepareWinSequence() {
		PrepareSequence("11,10,11,2,11,1,3,4,5,6,7,8,9,11,9,11,10,11,2,11,1,3,4,5,6,7,8,9,11,10,2,1,3,11,11,10,11,2,11,1,3,4,5,6,7,8,9,11,9,11,10,11,2,11,1,3,4,5,6,7,8,9,11,10,2,1,3,11,11,10,11,2,11,1,3,4,5,6,7,8,9,11,9,11,10,11,2,11,1,3,4,5,6,7,8,9,11,10,2,1,3,11,11,10,11,2,11,1,3,4,5,6,7,8,9,11,9,11,10,11,2,11,1,3,4,5,6,7,8,9,11,10,2,1,3,11");
	} 
	
	/// <summary> Adds a custom play sequence. </summary>
	/// <param name="sequence"> A comma-seperated list of verse numbers. Each verse is followed by a vamp; an empty string plays verses 1 to 10 in a loop. </param>
	public void PrepareSequence(string sequence) {
		// Re-entry guard: a second call before FixedUpdate has consumed an item, or while a break
		// is winding down, is ignored so items are not enqueued twice.
		if (preparing || stopping) { return; }
		preparing = true;
		char[] delimiters = { ',' };
		var intArray = new List<int>();
		// An empty string means the default loop; a null sequence is not equal to Empty and would
		// throw on Split.
		if (!string.Equals(sequence, string.Empty)) {
			var split = sequence.Split(delimiters);
			foreach (string item in split) {
				int button = 0;
				// Non-numeric entries are skipped silently, so "1,x,3" queues verses 1 and 3.
				if (Int32.TryParse(item.Trim(), out button)) {
					intArray.Add(button);
				}			
			}
		} else {
			// index % 10 + 1 yields 1..10 repeated ten times, 100 verses in all.
			for (var index = 0; index < 100; index++) {
				var iValue = index % 10 + 1;
				intArray.Add(iValue);		
			}
		}


		// The 2.5 s lead gives FixedUpdate time to load the first clip before its scheduled start.
		var startAt = (AudioSettings.dspTime) + 2.5;
		startAt = AddIntro(startAt);
		foreach (var i in intArray) {
			startAt = AddVerse(i, startAt);
			startAt = AddVamp(startAt);
		}
		
		AddOutroLong(startAt);
	}


	/// <summary> Adds the intro to the sequence. </summary>
	/// <param name="startTime"> The time at which the playing of Spry and his crickets is supposed to start. </param>
	private double AddIntro(double startTime) {
		var catItem = new SpryQueueItem("intro", activeState.Playing, false, startTime, 0);
		SpryItemQueue.Enqueue(catItem);
		// Fixed intro length; the next item is scheduled to start 5.3 s later.
		return startTime + 5.3;
	}


	/// <summary> Adds a vamp to the sequence. </summary>
	/// <param name="startTime"> The time at which the playing of Spry's vamp and his crickets is supposed to start. </param>
	private double AddVamp(double startTime) {
		if (theVamp == null) {
			theVamp = (AudioClip)Resources.Load("Spry/vamp");
		}
		AudioClip item;		
		if (theVamp != null) {
			item = theVamp;
		} else {
			item = (AudioClip)Resources.Load("Spry/vamp");
		}
		var catItem = new SpryQueueItem("vamp", activeState.Playing, false, startTime, 0);
		SpryItemQueue.Enqueue(catItem);
		// Start of the next item is pulled 0.07 s earlier than the clip end so the two sources
		// overlap slightly. If the clip fails to load, item is null and this throws.
		return startTime + item.length - 0.07;
	}


	/// <summary> Adds a short outro to the sequence. </summary>
	/// <param name="startTime"> The time at which the playing of Spry's short outro and his crickets is supposed to start. </param>
	private double AddOutroShort(double startTime) {
		var catItem = new SpryQueueItem("outro_short", activeState.Playing, false, startTime, 0);
		SpryItemQueue.Enqueue(catItem);
		return startTime + 5.5;
	}


	/// <summary> Adds an instant outro to the sequence. </summary>
	/// <param name="startTime"> The time at which the playing of Spry's instant outro and his crickets is supposed to start. </param>
	private double AddOutroInstant(double startTime) {
		var catItem = new SpryQueueItem("outro_instant", activeState.Playing, false, startTime, 0);
		SpryItemQueue.Enqueue(catItem);
		return (startTime + 0.7);
	}


	/// <summary> Adds a long outro to the sequence. </summary>
	/// <param name="startTime"> The time at which the playing of Spry's long outro and his crickets is supposed to start. </param>
	private double AddOutroLong(double startTime) {
		var catItem = new SpryQueueItem("outro_long", activeState.Playing, false, startTime, 0);
		SpryItemQueue.Enqueue(catItem);
		// Empty sound name means nothing is played; only the state changes to Static once the
		// outro has finished.
		var resetCat = new SpryQueueItem(string.Empty, activeState.Static, false, startTime + 10, 0);
		SpryItemQueue.Enqueue(resetCat);
		return (startTime + 10);
	}


	/// <summary> Stops playing of Spry's music and guitar immediately. </summary>
	public void BreakNow() {
		stopping = true;
		singingRend.enabled = false;
		playingRend.enabled = true;
		talkingRend.enabled = false;
		SpryItemQueue.Clear();
		NCGUI.PurgeSubtitles();
		var first = true;
		// The first source is only stopped; every further source plays the instant outro, or
		// resets straight to static if this break came from an overlay.
		foreach (var element in audioSources) {
			element.Stop();
			if (!first) {
				if (!breaked) {
					element.PlayOneShot((AudioClip)Resources.Load("Spry/outro_instant"));
					// SwitchToStatic clears stopping after the instant outro ends, which
					// re-enables queue processing.
					Invoke("SwitchToStatic", 1f);
				} else {
					currentSongName = string.Empty;
					currentState = activeState.Static;
					SwitchToStatic();
				}
			} else {
				first = false;
			}
		}
		currentSongName = string.Empty;
		currentState = activeState.Static;
	}


	/// <summary> Adds a verse to the sequence. </summary>
	/// <param name="i"> The number of the verse. </param>
	/// <param name="startTime"> The time at which the playing of the verse is supposed to start. </param>
	private double AddVerse(int i, double startTime) {
		var number = string.Empty;
		// Single-digit verses get a leading zero: 3 gives "verse_03", 11 gives "verse_" +
		// IntToString(11).
		if (i < 10) {
			number = "verse_0" + i;
		} else {
			number = "verse_" + PersistentScript.IntToString(i);
		}

		AudioClip verse;
		if (string.Equals(language, "DE")) {
			verse = (AudioClip)Resources.Load("Spry/DE/" + number);
		} else {
			verse = (AudioClip)Resources.Load("Spry/" + number);
		}		
		var catItem = new SpryQueueItem(number, activeState.Playing, false, startTime, 0);
		SpryItemQueue.Enqueue(catItem);
		// Subtitle ids advance by 5 per verse with three lines each at offsets 0, 2, 4: verse 2
		// uses 4533, 4535, 4537. FixedUpdate also shows the id one higher.
		catItem = new SpryQueueItem(number, activeState.Singing, false, startTime + 1.9, 4528 + (i - 1) * 5);
		SpryItemQueue.Enqueue(catItem);
		catItem = new SpryQueueItem(number, activeState.Playing, false, startTime + 6.68, 0);
		SpryItemQueue.Enqueue(catItem);
		catItem = new SpryQueueItem(number, activeState.Singing, false, startTime + 7.6, 4530 + (i - 1) * 5);
		SpryItemQueue.Enqueue(catItem);
		catItem = new SpryQueueItem(number, activeState.Playing, false, startTime + 12.35, 0);
		SpryItemQueue.Enqueue(catItem);
		catItem = new SpryQueueItem(number, activeState.Singing, false, startTime + 12.9, 4532 + (i - 1) * 5);
		SpryItemQueue.Enqueue(catItem);
		catItem = new SpryQueueItem(number, activeState.Playing, false, startTime + 14.57, 0);
		SpryItemQueue.Enqueue(catItem);		
		// Verse length minus 0.32 s; FixedUpdate adds the same 0.32 s back when advancing past a
		// verse item. A missing clip makes verse null and this throws.
		return startTime + verse.length - 0.32;
	}

	void Update() {
		// Only reacts once per break: stopping stays true until SwitchToStatic runs, and breaked
		// until the overlay has closed.
		if (NCGUI.isAnyOverlayActive() && !stopping && !breaked) {
			breaked = true;
			BreakNow();
			return;
		}	
	}


	/// <summary> Updates Spry's singing-/playing-/talking-state and triggers animations, subtitles and sound loading/playing according to the current play sequence. </summary>
	void FixedUpdate() {
		// Runs after SwitchToStatic cleared stopping and the overlay has closed, resuming the
		// sequence chosen by the current flags from the start.
		if (breaked && !stopping && !NCGUI.isAnyOverlayActive()) {
			breaked = false;
			PrepareSequence();
		}
		dspTime = AudioSettings.dspTime;
		if (SpryItemQueue.Count > 0 && !stopping) {
			// The first dequeue tick ends the preparing phase, allowing PrepareSequence to be
			// called again.
			preparing = false;
			// Non-verse items are pulled up to 1 s ahead so their clip can be scheduled in time;
			// verse items wait until within 0.25 s. "erse" and "amp" match verse and vamp names.
			if ((toPlay != null && (nextEventTime - dspTime < 1 && !toPlay.SoundName.Contains("erse"))) || nextEventTime - dspTime <= 0.25) {
				toPlay = SpryItemQueue.Dequeue();
				// Consecutive items with the same sound name only change animation state; the clip
				// is scheduled once per verse.
				if (!currentSongName.Equals(toPlay.SoundName) && !toPlay.SoundName.Equals(string.Empty)) {
					if (toPlay.SoundName.Contains("amp")) {
						if (theVamp == null) {
							theVamp = (AudioClip)Resources.Load("Spry/" + toPlay.SoundName);
						}
						if (theVamp != null) {
							audioSources[flip].clip = theVamp;
						} else {
							audioSources[flip].clip = (AudioClip)Resources.Load("Spry/" + toPlay.SoundName);
						}
					} else if (string.Equals(language, "DE") && toPlay.SoundName.Contains("erse")) {
						audioSources[flip].clip = (AudioClip)Resources.Load("Spry/DE/" + toPlay.SoundName);
					} else {
						audioSources[flip].clip = (AudioClip)Resources.Load("Spry/" + toPlay.SoundName);
					}
					nextEventTime = toPlay.StartTime;
					audioSources[flip].PlayScheduled(nextEventTime);
					currentSongName = toPlay.SoundName;
					flip = 1 - flip;
				}
				if (currentState != toPlay.State) {
					prepareFlipOfAnimation = true;
					currentState = toPlay.State;
					nextEventTime = toPlay.StartTime;
					flipAnimationAt = nextEventTime;
					if (toPlay.SoundName.Contains("erse")) {
						// Holds off the next dequeue a little after this item starts, so items
						// sharing a name stay ordered; verses use the 0.32 s overlap, others 1.1
						// s.
						nextEventTime = toPlay.StartTime + 0.32;
					} else {
						nextEventTime = toPlay.StartTime + 1.1;
					}					
				}
				if (toPlay.Subtitle != 0) {
					pushSubtitle = toPlay.Subtitle;
				}
			}
		}

		// Animation changes on the audio clock at the item's start, not when it was dequeued.
		if (prepareFlipOfAnimation && !stopping && !preparing && SpryItemQueue.Count > 0 && ((flipAnimationAt - dspTime) <= 0)) {
			prepareFlipOfAnimation = false;
			if (currentState == activeState.Singing) {
				SwitchToSinging();
				if (pushSubtitle != 0) {
					NCGUI.ActivateNotes();
					NCGUI.PushSubtitleLine(FileLoader.GetLineContent(pushSubtitle), 2f);
					// Ids ending in 7 and those 5 ahead of one ending in 7 (ending in 2) get no
					// following line; every other id also shows id + 1.
					if (pushSubtitle % 10 != 7 && (pushSubtitle + 5) % 10 != 7) {
						NCGUI.ActivateNotes();
						NCGUI.PushSubtitleLine(FileLoader.GetLineContent(pushSubtitle + 1), 2.5f);
					}
				}
			} else {
				SwitchToPlaying();
			}			
		}		
	}

	/// <summary> Adds a played verse to the list of played verses. </summary>
	/// <param name="name"> The name of the played verse. </param>
	private void AddToPlayedSounds(string name) {
		var completeList = GetSettingsString("playedVersesBySpry");
		var counter = 0;
		foreach (var theChar in completeList) {
			if (theChar == '|') {
				counter++;
			}
		}
		// Eleven separators mean eleven entries are recorded; only then is the achievement
		// reported, and the list stops growing.
		if (counter == 11) {
			QueueReportAchievement("Folk Hero");
		} else {
			var newEntry = completeList + name + "|";
			// A verse already in the list is not added again.
			if (Array.IndexOf(completeList.Split('|'), name) < 0) {
				SetSettingsString("playedVersesBySpry", newEntry);
			}
		}		
	}

	/// <summary> Puts Spry into singing presentation mode. </summary>
	private void SwitchToSinging() {
		singingRend.enabled = true;
		playingRend.enabled = false;
		talkingRend.enabled = false;
		AddToPlayedSounds(currentSongName);
	}

	/// <summary> Puts Spry into playing presentation mode. </summary>
	private void SwitchToPlaying() {
		singingRend.enabled = false;
		playingRend.enabled = true;
		talkingRend.enabled = false;
	}

	/// <summary> Puts Spry into talking presentation mode. </summary>
	private void SwitchToTalking() {
		singingRend.enabled = false;
		playingRend.enabled = false;
		talkingRend.enabled = true;
		talkingPicker.ChangeAnimationState("Talk");
	}

	/// <summary> Puts Spry into resting presentation mode. </summary>
	private void SwitchToStatic() {
		singingRend.enabled = false;
		playingRend.enabled = false;
		talkingRend.enabled = true;
		talkingPicker.ChangeAnimationState("Idle");
		// Drops anything still queued and clears stopping so Update can break again and
		// FixedUpdate can restart.
		SpryItemQueue.Clear();
		stopping = false;
	}


	/// <summary> Examination of Spry. </summary>
	/// <param name="hit"> Data type used for raycast hit detection. </param> 
	/// <param name="posAName"> Contains mouse position as worldposition and the name of the hit gameobject. </param>
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName) {
		NellyLookingDirectionTowardsThisObject();
		QueueDisplayStringWithNumber(2796);
		QueueDisplayStringWithNumber(2797);
	}

	/// <summary> Main interaction with Spry, starting his dialogue. </summary>
	/// <param name="hit"> Data type used for raycast hit detection. </param> 
	/// <param name="posAName"> Contains mouse position as worldposition and the name of the hit gameobject. </param> 
	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName) {
		QueueBlockTouchEvent();
		MoveNellyToPosition(new Vector3(2.79f, -3.763924f, 21.99f), true);
		QueueBlockTouchEvent();
		BreakNow();
		QueueAnimationForProtagonist("RightUpward");
		QueueWait(0.5f);
		QueueDoDialogue("dSpry_root");
		QueueUnblockTouchEvent();
	}

	/// <summary> Initializes Spry's dialogue. </summary>
	private void DoSpryDialogue() {
		var persistent = theCalls.GameObjectFind("PersistentSettings");
		if (persistent != null) {
			DialoguePlan root = null;
			FileLoader iLoader = persistent.GetComponent<FileLoader>();
			if (iLoader != null) {
				root = iLoader.GetDialogue("dSpry_root");
			}
			if (root != null) {
				AnimationStep step = new AnimationStep(root);
				step.SetStartChapter(1);
				step.SetTimeBeforeStart(0);
				step.SetUnblockInput();
			}
		}		
	}

	/// <summary> Main interaction with sea shells. </summary>
	/// <param name="hit"> Data type used for raycast hit detection. </param> 
	/// <param name="posAName"> Contains mouse position as worldposition and the name of the hit gameobject. </param>
	/// <param name="activeInventory"> Contains the active item in inventory as string. </param>
	public override void InteractInventory(RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory) {
		if (activeInventory.IndexOf("conch", StringComparison.OrdinalIgnoreCase) >= 0 || activeInventory.IndexOf("shell", StringComparison.OrdinalIgnoreCase) >= 0) {
			if (GetFlag("wantPlaySpry") && GetFlag("gotShellPhones") && !GetFlag("spryShell")) {
				QueueBlockTouchEvent();
				MoveNellyToPosition(new Vector3(2.811305f, -3.607113f, 21f), true);
				QueueBlockTouchEvent();
				BreakNow();
				QueueAnimationForProtagonist("RightUpward");
				QueueSetFlag("conchInFrontOfCourthouse", true);
				QueueHalflongCrouchAnimation();
				QueueMakeVisibleByName("Conch");
				QueueWait(0.2f);
				QueueIdleAnimation();
				QueueSetFlag("spryShell", true);
				ChangeNameOfObjectInInventory("Conch", "Shell Phone");
				theCalls.QueueRemoveFromInventory("Conch 2");
				QueueWait(0.5f);
				QueueDisplayStringWithNumber(2798);
				QueueDisplayStringWithNumber(2799);
				QueueDisplayStringWithNumber(2800);
				QueueDisplayStringWithNumber(2801);
				QueueDisplayStringWithNumber(2802);
				QueueDisplayStringWithNumber(2803);
				QueueUnblockTouchEvent();
				// Invoked after the scripted queue finishes, restarting the music after BreakNow.
				QueueInvokeInThisObject("PrepareSequence");
			} else {
				QueueDisplayStringWithNumber(2804);					
			}
		} else {
			QueueDisplayStringWithNumber(2805);
		}
	}

	/// <summary> Determines interaction with Sebastian when doing actions with Spry. </summary>
	/// <param name="hit"> Data type used for raycast hit detection. </param> 
	/// <param name="posAName"> Contains mouse position as worldposition and the name of the hit gameobject. </param>
	/// <param name="activeInventory"> Contains the active item in inventory as string. </param>
	public override void InteractSebastian(RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory) {
		QueueDisplayStringWithNumber(4681);
		QueueDisplayStringWithNumber(4682);
	}
}
