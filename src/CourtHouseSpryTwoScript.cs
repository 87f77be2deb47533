/*
 * Plays Spry's courthouse song with the same two-queue playback as CourtHouseSpryScript, but
 * spreads the animation steps over two other objects. PlaySong finds SingingSpry and PlayingSpry
 * by name through theCalls.GameObjectFind. PlayingSpry gets the intro, vamp and outro animations,
 * and each verse queues one step for PlayingSpry followed by one for SingingSpry. Update drains
 * sprySoundQueue and spryAnimationQueue on separate countdowns. TurnOnTalkingModeQuick cuts the
 * song off and queues the short outro, so dialogue steps appended afterwards start once the music
 * winds down.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CourtHouseSpryTwoScript : ObjectInteractive {
    GameObject spry;
    /// <summary>
    /// Found by name in PlaySong; receives the second animation step of each verse.
    /// </summary>
    GameObject singingSpry;
    /// <summary>
    /// Found by name in PlaySong; receives the intro, vamp and outro animations and the first step
    /// of each verse.
    /// </summary>
    GameObject playingSpry;
    EffectsPlayer soundEffects;
    /// <summary>
    /// Sound clips, the closing Idle step and dialogue steps, released in order by Update.
    /// </summary>
    Queue<AnimationStep> sprySoundQueue = new Queue<AnimationStep>();
    /// <summary>
    /// Holds steps for both Spry objects in one queue, so a verse's two animation steps run one
    /// after the other.
    /// </summary>
    Queue<AnimationStep> spryAnimationQueue = new Queue<AnimationStep>();
    /// <summary>
    /// Seconds left before the pending sound step is released.
    /// </summary>
    float timerForSprySoundQueue;
    AnimationStep objectInSprySoundQueue = null;
    float timerForSpryAnimationQueue;
    AnimationStep objectInSpryAnimationQueue = null;

    public void Start () {
        Playalong ();
    }

    public void Playalong() {
        // Goes through the interaction queue, so PlaySong runs only when that queue reaches it.
        QueueInvokeInThisObject ("PlaySong");
    }

    public override void Examine (RaycastHit hit, PositionAndNameEventArgs posAName)
    {
        NellyLookingDirectionTowardsThisObject ();
        // No random choice here; both lines are always shown.
        QueueDisplayStringWithNumber(2796);
        QueueDisplayStringWithNumber(2797);
    }
    /// <summary>
    /// Clears the upcoming steps only, leaving the pending step, timers and audio as they are
    /// before the short outro is queued.
    /// </summary>
    private void TurnOnTalkingMode() {
        QueueBlockTouchEvent();
        sprySoundQueue.Clear();
        spryAnimationQueue.Clear();
        PlayOutro(true);
    }
    /// <summary>
    /// Stops the song at once: empties both queues, drops pending steps and zeroes both timers so
    /// Update takes new steps next frame. It then stops Spry's audio and queues the short outro
    /// with its Idle step.
    /// </summary>
    private void TurnOnTalkingModeQuick() {
        QueueBlockTouchEvent();
        sprySoundQueue.Clear();
        spryAnimationQueue.Clear();
        objectInSpryAnimationQueue = null;
        objectInSprySoundQueue = null;
        timerForSpryAnimationQueue = 0.0f;
        timerForSprySoundQueue = 0.0f;
        // soundEffects is still unset if PlaySong has not run yet, so it is looked up the same
        // way.
        if (soundEffects == null) {
            GameObject go = GameObject.FindGameObjectWithTag("PersistentTag");
            if (go != null) soundEffects = go.GetComponent<EffectsPlayer>();
        }
        soundEffects.StopSpryAudio();
        PlayOutro(true);
    }

    public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName)
    {
        MoveNellyToPosition (new Vector3(1.674515f, -4.268726f, 21.9f), true);
        QueueBlockTouchEvent();
        QueueAnimationForProtagonist ("RightUpward");

        // The dialogue invoke is queued before the unblock, and DoSpryDialogue blocks touch again
        // through TurnOnTalkingModeQuick when it runs.
        QueueDoSpryDialogue();
        QueueUnblockTouchEvent();
    }
    public void QueueDoSpryDialogue() {
        QueueInvokeInThisObject("DoSpryDialogue");
    }
    /// <summary>
    /// Appends the dialogue to sprySoundQueue behind the short outro and Idle step, so Update
    /// releases it after those. A missing PersistentSettings, FileLoader or plan leaves only the
    /// outro queued.
    /// </summary>
    private void DoSpryDialogue() {
        TurnOnTalkingModeQuick();
        GameObject thePersistentSettings = ObjectInteractive.theCalls.GameObjectFind("PersistentSettings");
        if(thePersistentSettings != null) {
            DialoguePlan dp = null;
            FileLoader fl = thePersistentSettings.GetComponent<FileLoader>();
            if(fl != null) {
                dp = fl.GetDialogue("dSpry_root");
            }

            if(dp != null) {
                AnimationStep d = new AnimationStep(dp);
                // Chapter 1 of dSpry_root, released with no added wait once the Idle step's time
                // has passed.
                d.SetStartChapter(1);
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
    /// Same flow with the "14: Court House" plan from chapter 3.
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

    public override void InteractInventory (RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory)
    {
        // Case-insensitive substring match, so names such as Conch 2 or Shell Phone also match.
        if (activeInventory.IndexOf ("conch", StringComparison.OrdinalIgnoreCase) >= 0 ||
            activeInventory.IndexOf ("shell", StringComparison.OrdinalIgnoreCase) >= 0) {
            // Both flags are required; otherwise message 2804.
            if (GetFlag ("wantPlaySpry") == true && GetFlag("gotShellPhones")) {
                MoveNellyToPosition(new Vector3(2.16f, -4.099817f, 21), true);
                QueueBlockTouchEvent();
                QueueAnimationForProtagonist("RightUpward");
                QueueSetFlag ("conchInFrontOfCourthouse", true);
                QueueMakeVisibleByName ("Conch");
                // The character dialogue at chapter 210 is queued directly in this sequence
                // instead of going through TurnOnTalkingModeQuick.
                QueueDoDialogue ("character", 210);
                QueueSetFlag ("spryShell", true);
                // Conch 2 leaves the inventory and the remaining Conch is renamed Shell Phone.
                ObjectInteractive.theCalls.QueueRemoveFromInventory("Conch 2");
                ChangeNameOfObjectInInventory ("Conch", "Shell Phone");
                QueueUnblockTouchEvent ();
            } else {
                QueueDisplayStringWithNumber (2804);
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
    /// Each reference is looked up only while null; if soundEffects stays null, every section below
    /// queues nothing.
    /// </summary>
    private void PlaySong() {
        if (spry == null) {
            spry = base.gameObject;
        }
        if (singingSpry == null) {
            singingSpry = ObjectInteractive.theCalls.GameObjectFind("SingingSpry");
        }
        if (playingSpry == null) {
            playingSpry = ObjectInteractive.theCalls.GameObjectFind("PlayingSpry");
        }
        if (soundEffects == null) {
            GameObject go = GameObject.FindGameObjectWithTag("PersistentTag");
            if(go != null) soundEffects = go.GetComponent<EffectsPlayer>();
        }

        // nancyGroupie puts verse 11 between verses 1 to 4; otherwise verses 1 to 10 play in order
        // with vamps between them.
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

    private void PlayIntro() {
        if ((spry != null) && (soundEffects != null)) {
            // Both steps last the clip length minus 0.05 s; for example, a 6.0 s intro gives 5.95
            // s.
            float length = soundEffects.GetSoundLength("intro", true);
            float fudge = 0.05f;
            AnimationStep openingAnimation = new AnimationStep();
            openingAnimation.SetAnimationAsString("Interact");
            openingAnimation.SetAnimationGameObject(playingSpry);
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
    /// An animation step lasting the vamp length is queued here, so the animations stay in step
    /// with the sound.
    /// </summary>
    private void PlayVamp() {
        if ((spry != null) && (soundEffects != null)) {
            float length = soundEffects.GetSoundLength("vamp", true);
            float fudge = 0.05f;
            AnimationStep vampAnimation = new AnimationStep();
            // SecondModifiedInteract on PlayingSpry, where CourtHouseSpryScript plays
            // ModifiedInteract on its own object.
            vampAnimation.SetAnimationAsString("SecondModifiedInteract");
            vampAnimation.SetAnimationGameObject(playingSpry);
            vampAnimation.SetTimeAfterStart(length - fudge);
            spryAnimationQueue.Enqueue(vampAnimation);
            
            AnimationStep vamp = new AnimationStep();
            vamp.PlaySound(soundEffects, "vamp", true);
            vamp.SetTimeAfterStart(length - fudge);
            sprySoundQueue.Enqueue(vamp);
        }
    }
    
    private void PlayVerseNo(int no) {
        if ((spry != null) && (soundEffects != null)) {
            string verseName;
            // Single digits are zero-padded: 3 becomes verse_03, 11 stays verse_11.
            if (no < 10) {
                verseName = "verse_0" + no;
            } else {
                verseName = "verse_" + no;
            }
            
            // With zero delay the singing step waits nothing beyond the playing step before it.
            float delay = 0.0f; // seconds
            float length = soundEffects.GetSoundLength(verseName, true);
            float fudge = 0.05f;
            // No TimeAfterStart is set on this playing step, so when the singing step is released
            // depends on AnimationStep's default.
            AnimationStep openingAnimation = new AnimationStep();
            openingAnimation.SetAnimationAsString("SecondModifiedInteract");
            openingAnimation.SetAnimationGameObject(playingSpry);
            spryAnimationQueue.Enqueue(openingAnimation);

            AnimationStep otherOpeningAnimation = new AnimationStep();
            otherOpeningAnimation.SetAnimationAsString("ModifiedInteract");
            otherOpeningAnimation.SetTimeBeforeStart(delay);
            otherOpeningAnimation.SetAnimationGameObject(singingSpry);
            // The singing step runs the clip length minus fudge. For example, a 20 s verse gives
            // 19.95 s, the same as the sound step, so this verse's animation ends later than its
            // sound by whatever time the playing step holds.
            otherOpeningAnimation.SetTimeAfterStart(length - fudge - delay);
            spryAnimationQueue.Enqueue(otherOpeningAnimation);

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
            openingAnimation.SetAnimationAsString("SecondModifiedInteract");
            openingAnimation.SetAnimationGameObject(playingSpry);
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
            
            AnimationStep idle = new AnimationStep();
            idle.SetAnimationAsString("Idle");
            // Idle targets spry, this script's own object, not PlayingSpry. It sits in the sound
            // queue, so it follows the outro clip's timer.
            idle.SetAnimationGameObject(spry);
            sprySoundQueue.Enqueue(idle);
            
            // animation plays first. Both animation and outro need to stop at the same time,
            // which is after length - fudge.
        }
    }
    
    /// <summary>
    /// Two independent queue drainers share the frame's deltaTime; a step is released once its
    /// timer drops to 0.001 or below.
    /// </summary>
    void Update () {
        if (timerForSprySoundQueue > 0.001f) {
            timerForSprySoundQueue -= Time.deltaTime;
        } else {
            int count = sprySoundQueue.Count;
            
            // Unsuspend the event.
            if (objectInSprySoundQueue != null) {
                // Releases the waiting step and restarts the countdown from its TimeAfterStart,
                // discarding any overshoot below zero.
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
                // The next step's TimeBeforeStart adds to the released step's TimeAfterStart, so
                // releases are spaced by previous TimeAfterStart plus next TimeBeforeStart.
                timerForSprySoundQueue += objectInSprySoundQueue.TimeBeforeStart;
                
                // Chains releases within one frame while the timer is not positive. For example, a
                // verse's playing step with no time set would let its singing step go in the same
                // frame.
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
        
        // Same logic for the animation queue on its own timer; it matches the sound queue only
        // where the step durations agree.
        if (timerForSpryAnimationQueue > 0.001f) {
            timerForSpryAnimationQueue -= Time.deltaTime;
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
    }
}
