/*
 * Plays Spry's song at the courthouse and cuts it off when the player talks to him. Start queues
 * PlaySong, which fills two parallel AnimationStep queues (one for sounds, one for animations)
 * with intro, verses, vamps and a short outro, timed from EffectsPlayer clip lengths. Update
 * drains each queue on its own countdown and separately swaps SingingSpry and PlayingSpry on a
 * 2-second schedule fed by PlayVerseNo. Talking or handing over the conch calls
 * TurnOnTalkingModeQuick, which empties both queues, stops the audio and queues the short outro,
 * so any dialogue step added afterwards starts once the music winds down.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CourtHouseSpryScript : ObjectInteractive {
    /// <summary>
    /// Spry's own GameObject, filled lazily by PlaySong; the Play* methods queue no AnimationSteps
    /// while it or soundEffects is null.
    /// </summary>
    GameObject spry;
    /// <summary>
    /// EffectsPlayer taken from the object tagged PersistentTag; it supplies clip lengths and plays
    /// the clips.
    /// </summary>
    EffectsPlayer soundEffects;
    /// <summary>
    /// Sound clips, the closing Idle step and dialogue steps, released strictly in order by Update.
    /// </summary>
    Queue<AnimationStep> sprySoundQueue = new Queue<AnimationStep>();
    /// <summary>
    /// Runs on its own timer beside sprySoundQueue; the two stay aligned only because each Play*
    /// method gives its matching steps the same TimeAfterStart.
    /// </summary>
    Queue<AnimationStep> spryAnimationQueue = new Queue<AnimationStep>();
	/// <summary>
	/// Seconds left before the pending sound step is released; at or below 0.001 Update acts.
	/// </summary>
	float timerForSprySoundQueue;
	/// <summary>
	/// Step already dequeued, waiting for the sound timer to run out before Update calls Unsuspend
	/// on it.
	/// </summary>
	AnimationStep objectInSprySoundQueue = null;
    float timerForSpryAnimationQueue;
    AnimationStep objectInSpryAnimationQueue = null;
    /// <summary>
    /// -1 marks the alternation as idle; the checks use -0.9 as the cutoff, so any value above it
    /// counts as running.
    /// </summary>
    float timerForSingingQueue = -1.0f;
    /// <summary>
    /// Durations in seconds; each dequeued entry flips between SingingSpry and PlayingSpry and
    /// holds that pose for the entry's time.
    /// </summary>
    Queue<float> switchSingingQueue = new Queue<float>();
    /// <summary>
    /// True while SingingSpry is the visible object.
    /// </summary>
    bool singing = false;

    public void Start () {
        // The song goes through the interaction queue, so PlaySong runs only when that queue
        // reaches it.
        Playalong ();
    }

    public void Playalong() {
		QueueInvokeInThisObject ("PlaySong");
	}

	public override void Examine (RaycastHit hit, PositionAndNameEventArgs posAName)
	{
		NellyLookingDirectionTowardsThisObject ();
		// Random.Range with int arguments excludes the upper bound, so test is 1 or 2 and each
		// message set has even odds.
		int test = UnityEngine.Random.Range(1, 3);
		if(test == 1){
			QueueDisplayStringWithNumber(4839);
		}
		else {
			QueueDisplayStringWithNumber(2796);
			QueueDisplayStringWithNumber(2797);
		}
	}
    /// <summary>
    /// Clears only the upcoming steps: the pending step, both timers and the audio are left as they
    /// are before the short outro is queued.
    /// </summary>
    private void TurnOnTalkingMode() {
        QueueBlockTouchEvent();
        sprySoundQueue.Clear();
        spryAnimationQueue.Clear();
        PlayOutro(true);
    }
    /// <summary>
    /// Cuts the song off at once: it drops the pending steps and zeroes both timers so Update takes
    /// new steps next frame. It then stops Spry's audio and queues the short outro.
    /// switchSingingQueue is not touched, so the SingingSpry/PlayingSpry swapping goes on until its
    /// entries run out.
    /// </summary>
    private void TurnOnTalkingModeQuick() {
        QueueBlockTouchEvent();
        sprySoundQueue.Clear();
        spryAnimationQueue.Clear();
        objectInSpryAnimationQueue = null;
        objectInSprySoundQueue = null;
        timerForSpryAnimationQueue = 0.0f;
        timerForSprySoundQueue = 0.0f;
        // soundEffects is still unset if PlaySong has not run yet, so it is looked up here the
        // same way.
        if (soundEffects == null) {
            GameObject go = GameObject.FindGameObjectWithTag("PersistentTag");
            if (go != null) soundEffects = go.GetComponent<EffectsPlayer>();
        }
        soundEffects.StopSpryAudio();
        // The outro and its trailing Idle step are queued first, so any dialogue step appended
        // afterwards waits behind them.
        PlayOutro(true);
    }

    public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
    {
        QueueBlockTouchEvent();
		MoveNellyToPosition (new Vector3 (1.674515f, -4.268726f, 21.9f));
		QueueAnimationForProtagonist ("RightUpward");
        // Queues an unblock and then the DoSpryDialogue invoke; DoSpryDialogue blocks touch again
        // through TurnOnTalkingModeQuick when it runs.
        QueueDoSpryDialogue();
    }
    public void QueueDoSpryDialogue() {
        QueueUnblockTouchEvent();
        QueueInvokeInThisObject("DoSpryDialogue");
    }
    /// <summary>
    /// Runs from the interaction queue. After the music is cut, the dialogue plan goes into
    /// sprySoundQueue behind the short outro and the Idle step, so Update releases it only after
    /// those have run down.
    /// </summary>
    private void DoSpryDialogue() {
        TurnOnTalkingModeQuick();
        GameObject thePersistentSettings = ObjectInteractive.theCalls.GameObjectFind("PersistentSettings");
        // If PersistentSettings, its FileLoader or the named plan is missing, no dialogue is
        // queued and only the outro plays.
        if(thePersistentSettings != null) {
            DialoguePlan dp = null;
            FileLoader fl = thePersistentSettings.GetComponent<FileLoader>();
            if(fl != null) {
                dp = fl.GetDialogue("dSpry_root");
            }

            if(dp != null) {
            	AnimationStep d = new AnimationStep(dp);
            	// The numbered variants below follow the same flow and differ only in plan name
            	// and start chapter.
            	d.SetStartChapter(1);
                // No added wait: the dialogue is released as soon as the preceding Idle step's
                // TimeAfterStart has elapsed.
                d.SetTimeBeforeStart(0.0f);
                // Counterpart to the QueueBlockTouchEvent issued in TurnOnTalkingModeQuick.
                d.SetUnblockInput();
            	sprySoundQueue.Enqueue(d);
            }
        }
    }
    public void QueueDoSpryDialogue3() {
        QueueInvokeInThisObject("DoSpryDialogue3");
    }
    /// <summary>
    /// Same flow as DoSpryDialogue, starting the "14: Court House" plan at chapter 3.
    /// </summary>
    public void DoSpryDialogue3() {
        TurnOnTalkingModeQuick();
        GameObject thePersistentSettings = ObjectInteractive.theCalls.GameObjectFind("PersistentSettings");
        if(thePersistentSettings != null) {
            DialoguePlan dp = null;
            FileLoader fl = thePersistentSettings.GetComponent<FileLoader>();
            if(fl != null) {
                dp = fl.GetDialogue("14: Court House");
            }

            if(dp != null) {
            	AnimationStep d = new AnimationStep(dp);
            	d.SetStartChapter(3);
                d.SetTimeBeforeStart(0.0f);
                d.SetUnblockInput();
            	sprySoundQueue.Enqueue(d);
            }
        }
    }
    public void QueueDoSpryDialogue4() {
        QueueInvokeInThisObject("DoSpryDialogue4");
    }
    /// <summary>
    /// Same flow, starting the "14: Court House" plan at chapter 1.
    /// </summary>
    public void DoSpryDialogue4() {
        TurnOnTalkingModeQuick();
        GameObject thePersistentSettings = ObjectInteractive.theCalls.GameObjectFind("PersistentSettings");
        if(thePersistentSettings != null) {
            DialoguePlan dp = null;
            FileLoader fl = thePersistentSettings.GetComponent<FileLoader>();
            if(fl != null) {
                dp = fl.GetDialogue("14: Court House");
            }

            if(dp != null) {
            	AnimationStep d = new AnimationStep(dp);
            	d.SetStartChapter(1);
                d.SetTimeBeforeStart(0.0f);
                d.SetUnblockInput();
            	sprySoundQueue.Enqueue(d);
            }
        }
    }
    public void QueueDoSpryDialogue5() {
        QueueInvokeInThisObject("DoSpryDialogue5");
    }
    /// <summary>
    /// Same flow, starting the "character" plan at chapter 210; InteractInventory reaches it after
    /// the conch is placed.
    /// </summary>
    public void DoSpryDialogue5() {
        TurnOnTalkingModeQuick();
        GameObject thePersistentSettings = ObjectInteractive.theCalls.GameObjectFind("PersistentSettings");
        if(thePersistentSettings != null) {
            DialoguePlan dp = null;
            FileLoader fl = thePersistentSettings.GetComponent<FileLoader>();
            if(fl != null) {
                dp = fl.GetDialogue("character");
            }

            if(dp != null) {
            	AnimationStep d = new AnimationStep(dp);
            	d.SetStartChapter(210);
                d.SetTimeBeforeStart(0.0f);
                d.SetUnblockInput();
            	sprySoundQueue.Enqueue(d);
            }
        }
    }

	public override void InteractInventory (RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory)
	{
		// Case-insensitive substring test, so names such as Conch 2 or Shell Phone also match. It
		// runs before the magazine test, so a name containing both words takes this branch.
		if (activeInventory.IndexOf ("conch", StringComparison.OrdinalIgnoreCase) >= 0 ||
		    activeInventory.IndexOf ("shell", StringComparison.OrdinalIgnoreCase) >= 0) {
			// Both flags must be set; otherwise only message 2804 is shown.
			if (GetFlag ("wantPlaySpry") == true && GetFlag("gotShellPhones")) {
                MoveNellyToPosition(new Vector3(2.811305f, -3.607113f, 21), true);
                QueueBlockTouchEvent();
                QueueAnimationForProtagonist("RightUpward");
				// Places the conch in the scene: flag set, a crouch, then the Conch object made
				// visible.
				QueueSetFlag ("conchInFrontOfCourthouse", true);
				QueueHalflongCrouchAnimation ();
				QueueMakeVisibleByName ("Conch");
				QueueWait (0.2f);
				QueueIdleAnimation ();				
				QueueSetFlag ("spryShell", true);
                // The conch still held becomes Shell Phone and Conch 2 is removed.
                ChangeNameOfObjectInInventory("Conch", "Shell Phone");
                ObjectInteractive.theCalls.QueueRemoveFromInventory("Conch 2");
                QueueUnblockTouchEvent();
                // The unblock is queued before the dialogue invoke, and DoSpryDialogue5 blocks
                // touch again when it runs.
                QueueDoSpryDialogue5 ();
			} else {
				QueueDisplayStringWithNumber (2804);
			}
		} else if (activeInventory.IndexOf ("magazine", StringComparison.OrdinalIgnoreCase) >= 0) {
            if(GetFlag("magazineDoctored") == true) {
                QueueDisplayStringWithNumber(4876);
            } else {
                QueueAnimationForProtagonist ("Downward");
                QueueDisplayStringWithNumber (4874);
                QueueDisplayStringWithNumber (4875);
            }
		} else {
			QueueDisplayStringWithNumber (2805);
		}
	}

    public override void InteractSebastian(RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory) {
        QueueDisplayStringWithNumber(4681);
        QueueDisplayStringWithNumber(4682);
    }

    /// <summary>
    /// Builds the whole song up front by queuing every section at once; pacing comes entirely from
    /// step durations drained in Update.
    /// </summary>
    private void PlaySong() {
        // Runs again whenever either reference is null. If the PersistentTag object or its
        // EffectsPlayer is missing, soundEffects stays null and no section below queues sound or
        // animation steps.
        if (spry == null || soundEffects == null) {
            spry = base.gameObject;
            GameObject go = GameObject.FindGameObjectWithTag("PersistentTag");
            if(go != null) soundEffects = go.GetComponent<EffectsPlayer>();
        }

        // nancyGroupie plays verse 11 between verses 1 to 4 (nine verses, eight vamps). Otherwise
        // verses 1 to 10 play in order with a vamp between each pair.
        if (GetFlag("nancyGroupie") == true) {
            PlayIntro();
            PlayVerseNo(11);
            PlayVamp();
            PlayVerseNo(1);
            PlayVamp();
            PlayVerseNo(11);
            PlayVamp();
            PlayVerseNo(2);
            PlayVamp();
            PlayVerseNo(11);
            PlayVamp();
            PlayVerseNo(3);
            PlayVamp();
            PlayVerseNo(11);
            PlayVamp();
            PlayVerseNo(4);
            PlayVamp();
            PlayVerseNo(11);
            PlayOutro(true);
        } else {
            PlayIntro ();
            PlayVerseNo (1);
            PlayVamp ();
            PlayVerseNo (2);
            PlayVamp ();
            PlayVerseNo (3);
            PlayVamp ();
            PlayVerseNo (4);
            PlayVamp ();
            PlayVerseNo (5);
            PlayVamp ();
            PlayVerseNo (6);
            PlayVamp ();
            PlayVerseNo (7);
            PlayVamp ();
            PlayVerseNo (8);
            PlayVamp ();
            PlayVerseNo (9);
            PlayVamp ();
            PlayVerseNo (10);
            PlayOutro (true);
        }
    }

    /// <summary>
    /// Pairs a ModifiedInteract animation with the intro clip. For example, a 6.0 s intro gives
    /// both steps TimeAfterStart 5.95, so both queues release their next step 5.95 s later.
    /// </summary>
    private void PlayIntro() {
        if ((spry != null) && (soundEffects != null)) {
            float length = soundEffects.GetSoundLength("intro", true);
            float fudge = 0.05f;
            AnimationStep openingAnimation = new AnimationStep();
            openingAnimation.SetAnimationAsString("ModifiedInteract");
            openingAnimation.SetAnimationGameObject(spry);
            openingAnimation.SetTimeAfterStart(length - fudge);
            spryAnimationQueue.Enqueue(openingAnimation);
            
            AnimationStep intro = new AnimationStep();
            intro.PlaySound(soundEffects, "intro", true);
            intro.SetTimeAfterStart(length - fudge);
            sprySoundQueue.Enqueue(intro);

            // animation plays first. Both animation and intro need to stop at the same time,
            // which is after length - fudge.
        }
    }

    /// <summary>
    /// Same pairing as PlayIntro with the vamp clip, keeping one animation step per sound step so
    /// the queues stay in lockstep.
    /// </summary>
    private void PlayVamp() {
        if ((spry != null) && (soundEffects != null)) {
            float length = soundEffects.GetSoundLength("vamp", true);
            float fudge = 0.05f;
            AnimationStep openingAnimation = new AnimationStep();
            openingAnimation.SetAnimationAsString("ModifiedInteract");
            openingAnimation.SetAnimationGameObject(spry);
            openingAnimation.SetTimeAfterStart(length - fudge);
            spryAnimationQueue.Enqueue(openingAnimation);
            
            AnimationStep vamp = new AnimationStep();
            vamp.PlaySound(soundEffects, "vamp", true);
            vamp.SetTimeAfterStart(length - fudge);
            sprySoundQueue.Enqueue(vamp);

            // animation plays first. Both animation and vamp need to stop at the same time,
            // which is after length - fudge.
        }
    }

    private void PlayVerseNo(int no) {
        // Three 2-second swaps are queued per verse, before and regardless of the null check
        // below, and are not tied to the clip length. PlaySong queues every verse at once, so the
        // ten-verse song gives 30 swaps, about 60 seconds of alternation.
        List<float> lengths = new List<float>{2.0f, 2.0f, 2.0f};

        foreach(float h in lengths) {
            switchSingingQueue.Enqueue(h);
        }
        // Starts the alternation only from the idle sentinel; a running countdown just gains more
        // entries.
        if (timerForSingingQueue <= -0.9f) {
            timerForSingingQueue = 0.0f;
        }

        if ((spry != null) && (soundEffects != null)) {
            string verseName;
            // Zero-pads single digits: 7 gives verse_07, 11 gives verse_11.
            if (no < 10) {
                verseName = "verse_0" + no;
            } else {
                verseName = "verse_" + no;
            }

            // The animation waits 2 s after the previous animation step and is shortened by the
            // same 2 s, so it ends with the clip. For example, a 20 s verse gives the sound step
            // 19.95 s and the animation 2 s plus 17.95 s, also 19.95 s.
            float delay = 2.0f; // seconds
            float length = soundEffects.GetSoundLength(verseName, true);
            float fudge = 0.05f;
            AnimationStep openingAnimation = new AnimationStep();
            openingAnimation.SetAnimationAsString("Interact");
            openingAnimation.SetTimeBeforeStart(delay);
            openingAnimation.SetAnimationGameObject(spry);
            openingAnimation.SetTimeAfterStart(length - fudge - delay);
            spryAnimationQueue.Enqueue(openingAnimation);
            
            AnimationStep verse = new AnimationStep();
            verse.PlaySound(soundEffects, verseName, true);
            verse.SetTimeAfterStart(length - fudge);
            sprySoundQueue.Enqueue(verse);

            // Both animation and verse need to stop at the same time,
            // which is after length - fudge.
        }
    }

    /// <summary>
    /// shorty picks outro_short over outro_long; every call here passes true.
    /// </summary>
    private void PlayOutro(bool shorty) {
        if ((spry != null) && (soundEffects != null)) {
            float length;
            if (shorty) {
                length = soundEffects.GetSoundLength("outro_short", true);
            } else {
                length = soundEffects.GetSoundLength("outro_long", true);
            }
            float fudge = 0.05f;
            AnimationStep openingAnimation = new AnimationStep();
            openingAnimation.SetAnimationAsString("ModifiedInteract");
            openingAnimation.SetAnimationGameObject(spry);
            openingAnimation.SetTimeAfterStart(length - fudge);
            spryAnimationQueue.Enqueue(openingAnimation);
            
            AnimationStep outro = new AnimationStep();
            if (shorty) {
                outro.PlaySound(soundEffects, "outro_short", true);
            } else {
                outro.PlaySound(soundEffects, "outro_long", true);
            }
            outro.SetTimeAfterStart(length - fudge);
            sprySoundQueue.Enqueue(outro);

            // Idle goes into the sound queue, not the animation queue, so Spry returns to Idle
            // only after the outro clip's timer has run out.
            AnimationStep idle = new AnimationStep();
            idle.SetAnimationAsString("Idle");
            idle.SetAnimationGameObject(spry);
            sprySoundQueue.Enqueue(idle);

            // animation plays first. Both animation and outro need to stop at the same time,
            // which is after length - fudge.
        }
    }

    /// <summary>
    /// Both queue drainers and the singing switcher share this frame's deltaTime.
    /// </summary>
    void Update () {
		float realDeltaTime = Time.deltaTime;
        // While time remains, only count down; the 0.001 margin treats tiny leftovers as expired.
        if (timerForSprySoundQueue > 0.001f) {
			timerForSprySoundQueue -= realDeltaTime;
		} else {
            int count = sprySoundQueue.Count;

            // Unsuspend the event.
            if (objectInSprySoundQueue != null) {
                // Releases the waiting step and restarts the countdown from its TimeAfterStart;
                // the assignment replaces any negative overshoot from the last decrement instead
                // of carrying it over.
                if(objectInSprySoundQueue!=null) objectInSprySoundQueue.Unsuspend();

                // Countdown to end of event. TimeAfterStart is a constant (animation length)
                if(objectInSprySoundQueue!=null)
                    timerForSprySoundQueue = objectInSprySoundQueue.TimeAfterStart;
                objectInSprySoundQueue = null;

            }
			count = sprySoundQueue.Count;
			if (count > 0) {
				// Set up next event from queue.
				objectInSprySoundQueue = sprySoundQueue.Dequeue();
				--count;
				// The next step's TimeBeforeStart is added to the released step's TimeAfterStart,
				// so two releases are spaced by previous TimeAfterStart plus next TimeBeforeStart.
				timerForSprySoundQueue += objectInSprySoundQueue.TimeBeforeStart;
				
				// Steps with no time left are released in the same frame, chaining until one has
				// positive time or the queue is empty. For example, with the timer at 0 and a
				// first step whose TimeBeforeStart is 0, that step goes at once and the next
				// becomes pending.
				while (timerForSprySoundQueue <= 0.0f && objectInSprySoundQueue != null) {
                    if(objectInSprySoundQueue!=null)
						objectInSprySoundQueue.Unsuspend();
                    if(objectInSprySoundQueue!=null)
						timerForSprySoundQueue = objectInSprySoundQueue.TimeAfterStart;
					if (count > 0) {
						objectInSprySoundQueue = sprySoundQueue.Dequeue ();
						--count;
						timerForSprySoundQueue += objectInSprySoundQueue.TimeBeforeStart;
					} else {
						objectInSprySoundQueue = null;
					}
				}
			}
		}
		
		// Same release logic as the sound queue on an independent timer; the two line up only
		// through equal step durations.
		if (timerForSpryAnimationQueue > 0.001f) {
			timerForSpryAnimationQueue -= realDeltaTime;
		} else {
            int count = spryAnimationQueue.Count;
            if (objectInSpryAnimationQueue != null) {
                if(objectInSpryAnimationQueue!=null) objectInSpryAnimationQueue.Unsuspend();
                if(objectInSpryAnimationQueue!=null)
                    timerForSpryAnimationQueue = objectInSpryAnimationQueue.TimeAfterStart;
                objectInSpryAnimationQueue = null;
            }
			count = spryAnimationQueue.Count;
			if (count > 0) {
				objectInSpryAnimationQueue = spryAnimationQueue.Dequeue();
				--count;
				timerForSpryAnimationQueue += objectInSpryAnimationQueue.TimeBeforeStart;
				
				while (timerForSpryAnimationQueue <= 0.0f && objectInSpryAnimationQueue != null) {
                    if(objectInSpryAnimationQueue!=null)
						objectInSpryAnimationQueue.Unsuspend();
                    if(objectInSpryAnimationQueue!=null)
						timerForSpryAnimationQueue = objectInSpryAnimationQueue.TimeAfterStart;
					if (count > 0) {
						objectInSpryAnimationQueue = spryAnimationQueue.Dequeue ();
						--count;
						timerForSpryAnimationQueue += objectInSpryAnimationQueue.TimeBeforeStart;
					} else {
						objectInSpryAnimationQueue = null;
					}
				}
			}
		}
        // Runs only while the singing timer is above the -1 sentinel.
        if (timerForSingingQueue > -0.9f) {
            if (timerForSingingQueue > 0.0f) {
                timerForSingingQueue -= realDeltaTime;
            } else {
                // Each entry flips which of SingingSpry and PlayingSpry is visible and holds it
                // for that entry's seconds.
                if (switchSingingQueue.Count > 0) {
                    timerForSingingQueue = switchSingingQueue.Dequeue();
                    if (singing) {
                        MakeInvisible("SingingSpry", true);
                        MakeVisible("PlayingSpry");
                        singing = false;
                    } else {
                        MakeInvisible("PlayingSpry", true);
                        MakeVisible("SingingSpry");
                        singing = true;
                    }
                } else {
                    // Queue drained: back to the idle sentinel, with PlayingSpry shown whatever
                    // the last flip was.
                    timerForSingingQueue = -1.0f;
                    MakeInvisible("SingingSpry", true);
                    MakeVisible("PlayingSpry");
                    singing = false;
                }
            }
        }
    }
}
