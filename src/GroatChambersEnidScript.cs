/*
 * Runs Enid's idle chatter and the interaction that interrupts it. GetEnidGoing starts a
 * two-second countdown, after which Update cycles through four numbered lines in order, pushing
 * each as a subtitle followed by a filler subtitle, and plays the matching clip for EN or DE
 * audio. Interact queues a walk, a reply, DisableSubtitles and a dialogue. SetTimer and
 * DisableSubtitles both stop the cycle by clearing timerForRandomSentence and resetting the timer
 * to the default gap.
 */
using UnityEngine;

public class GroatChambersEnidScript : ObjectInteractive {
	/// <summary>
	/// Default gap of 9 s between lines; being static, it is shared by every instance.
	/// </summary>
	static float timerTime = 9.0f;
	public bool timerForRandomSentence;
	/// <summary>
	/// Index, from 0 to 3, of the next line. It is never reset when chatter stops, so a restart
	/// resumes where the cycle left off.
	/// </summary>
	int sentenceNo;
	float timer = timerTime;

	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName) {
		NellyLookingDirectionTowardsThisObject();
		if (!GetFlag("enidDistracted")) {
			QueueDoDialogue("character", 23);
		}
		else {
			QueueDisplayStringWithNumber(2808);
		}
	}

	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName) {
		// The timer is reset at once, and SetTimer is queued to stop the chatter when the queue
		// reaches it.
		timer = timerTime;
		QueueBlockTouchEvent();
		MoveNellyToPosition(new Vector3(-10.00857f, -4.349285f, 21.9f), true);
		QueueBlockTouchEvent();
        QueueInvokeInThisObject("SetTimer");
        // Clearing enidDistracted makes Examine and the book scene take their undistracted branch
        // afterwards.
        QueueSetFlag("enidDistracted", false);
		QueueAnimationForProtagonist("Right");
		QueueDisplayStringWithNumber(2809);
        // Queued after the reply, so pending subtitles and this object's AudioSource are cut
        // before the dialogue starts.
        QueueInvokeInThisObject("DisableSubtitles");
        QueueAnimationWithNameForObjectName("ModifiedIdle", "Enid");
        QueueWait(0.8f);
		QueueUnblockTouchEvent();
		QueueDoDialogue("dEnid_root");
    }
    
    public void DisableSubtitles() {
        NCGUI.PurgeSpokenSubtitles();
        AudioSource audioSource = gameObject.GetComponent<AudioSource>();
        if (audioSource) {
            audioSource.Stop();
        }
        timerForRandomSentence = false;
        timer = timerTime;
    }

    public void SetTimer() {
        timerForRandomSentence = false;
        timer = timerTime;
    }

	public void GetEnidGoing() {
		timerForRandomSentence = true;
		// The first line comes after 2 s instead of the usual 9 s.
		timer = 2.0f;
	}

	void Update() {
		if (timerForRandomSentence) {
			if (timer>0.01f) {
                timer -=Time.deltaTime;
			}
			else{
                // Voice clips play only for EN or DE audio; other languages get subtitles alone.
                bool engelska = (PersistentScript.GetStaticAudioLanguage().Equals("EN") || PersistentScript.GetStaticAudioLanguage().Equals("DE"));
                bool reducedTimer = false;
                if (sentenceNo==0){
                    string str = FileLoader.GetLineContent(3630);
                    float tid = theGui.TimeForSentence(3630, str);
                    // A line longer than 8 s sets the next gap to its length plus 1 s. Example: a
                    // tid of 10 gives a timer of 11, and a tid of 6 keeps the default 9.
                    if (tid>8f){
                        timer = tid + 1.0f;
                        reducedTimer = true;
                    }
                    NCGUI.PushSpokenSubtitleLine(str, tid);
                    // The filler fills the rest of the 9 s slot plus 0.01 s; with a tid of 6 that
                    // is 3.01 s.
                    NCGUI.PushSpokenSubtitleLine("...", (timerTime - tid) + 0.01f );               

                    if (engelska) {
                        theCalls.PlaySoundFromAudioFolderWithSource("Enid3630", "Enid");
                    }
                    DoAnimationForObject("Talk", "Enid");
				}
				else if (sentenceNo==1) {
                    string str = FileLoader.GetLineContent(3631);
                    float tid = theGui.TimeForSentence(3631, str);
                    if (tid>8f){
                        timer = tid + 1.0f;
                        reducedTimer = true;
                    }
                    NCGUI.PushSpokenSubtitleLine(str, tid);
                    NCGUI.PushSpokenSubtitleLine("...", (timerTime - tid) + 0.01f );

                    if (engelska) {
                        theCalls.PlaySoundFromAudioFolderWithSource("Enid3631", "Enid");
                    }
                    DoAnimationForObject("Talk", "Enid");
                }
				else if (sentenceNo==2) {
                    string str = FileLoader.GetLineContent(3632);
                    float tid = theGui.TimeForSentence(3632, str);
                    if (tid>8f){
                        timer = tid + 1.0f;
                        reducedTimer = true;
                    }
                    NCGUI.PushSpokenSubtitleLine(FileLoader.GetLineContent(3632), tid);
                    NCGUI.PushSpokenSubtitleLine("...", (timerTime - tid) + 0.01f );

                    if (engelska) {
                        theCalls.PlaySoundFromAudioFolderWithSource("Enid3632", "Enid");
                    }
                    DoAnimationForObject("Talk", "Enid");
                }
				else if (sentenceNo==3) {
                    string str = FileLoader.GetLineContent(3633);
                    float tid = theGui.TimeForSentence(3633, str);
					if (tid>8f){
                        timer = tid + 1.0f;
                        reducedTimer = true;
                    }
                    NCGUI.PushSpokenSubtitleLine(str, tid);
                    NCGUI.PushSpokenSubtitleLine("...", (timerTime - tid) + 0.01f );

                    if (engelska) {
                        theCalls.PlaySoundFromAudioFolderWithSource("Enid3633", "Enid");
                    }
                    DoAnimationForObject("Talk", "Enid");
                }
                sentenceNo++;
				if (sentenceNo == 4) {
                    sentenceNo = 0;
                    if (!reducedTimer) {
					    timer = timerTime;
                    }
                } else {
					if (!reducedTimer) {
                        timer = timerTime;
                    }
				}
                reducedTimer=false;
			}
		}
	}

    /// <summary>
    /// Using Sebastian on Enid queues three fixed strings and ignores activeInventory.
    /// </summary>
    override public void InteractSebastian(RaycastHit hit,PositionAndNameEventArgs posAName,string activeInventory){
        QueueDisplayStringWithNumber(4668);
        QueueDisplayStringWithNumber(4669);
        QueueDisplayStringWithNumber(4670);

    }
}
