/*
 * Drives Groat's reactions to examining, talking and item use. Three items each set one of the
 * flags groatDeeds, groatLoved and groatTactics. Each item scene ends by queuing PrivateerCheck.
 * PrivateerCheck either lists what is still missing or, once all three flags are set, queues the
 * Papers Marque hand-over, sets the privateer flags and invokes ActTwoCheck. Interact repeats that
 * reward directly when all three flags are set but gotPapersMarque is not. The conch song starts
 * through PlayVerseNo and is faded later by StopSong and Update, which share fadeOutSpry and the
 * cached AudioSource cs.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
public class GroatChambersGroatScript : ObjectInteractive 
{
	
	/// <summary>
	/// Raised by StopSong and cleared by Update once the Conchita volume reaches zero; while it is
	/// true, Update lowers the volume each frame.
	/// </summary>
	private bool fadeOutSpry;
	/// <summary>
	/// AudioSource on the Conchita object, looked up in Update on the first fading frame and kept
	/// for later fades.
	/// </summary>
	private AudioSource cs;
	
	
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName)
	{

		// Set at once rather than queued, so the flag already holds before the queued line is
		// shown.
		SetFlag("seenGroat", true);
		NellyLookingDirectionTowardsThisObject();
		
		
		QueueDisplayStringWithNumber(2810);
		
	}
	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName) 
	{
	
		SetFlag("seenGroat", true);
		
		// The reward needs all three item flags and no earlier reward. Once the papers have been
		// given, the else branch runs even when all three flags are set.
		if (GetFlag("groatDeeds") && GetFlag("groatLoved") && GetFlag("groatTactics") && !GetFlag("gotPapersMarque"))
		{
			MoveNellyToPosition(new Vector3(7.201129f, -4.547727f, 21.8f), true);
			QueueBlockTouchEvent();
			QueueAnimationForProtagonist("RightUpward");
	
			QueueDisplayStringWithNumber(2819);
			QueueDisplayStringWithNumber(2820);
			QueueDisplayStringWithNumber(2821);
			QueueDisplayStringWithNumber(2822);
			QueueDisplayStringWithNumber(2823);
			QueueGeneralGive("Groat", "Nelly", "ModifiedInteract", "Interact", 0.7f, new Vector3(10.41652f, -3.244467f, 21.9f), new Vector3(10.41652f, -3.244467f, 21.9f), 0.786f, "RightUpward", "RightUpward");
			QueueSetFlag("gotPapersMarque", true);
			QueueSetFlag("isPrivateer", true);
			this.CollectToInventory("Papers Marque");
			QueueSetFlag("justBecamePrivateer", true);
			QueueUnblockTouchEvent();
			// ActTwoCheck is the last queued step, after touch events are unblocked.
			QueueInvokeInFunctionCalls("ActTwoCheck");
		}
		else
		{	
			MoveNellyToPosition(new Vector3(7.201129f, -4.547727f, 21.8f), true);	
			QueueBlockTouchEvent();
			QueueAnimationForProtagonist("RightUpward");
			QueueDisplayStringWithNumber(2811);
			// Any one of the three flags marks the puzzle as partly solved. This is set
			// immediately, not queued, so it is already true when the queued dGroat_root dialogue
			// starts.
			if (GetFlag("groatDeeds") || GetFlag("groatLoved") || GetFlag("groatTactics"))
			{
				SetFlag("groatPartiallySolved", true);
			}
			QueueUnblockTouchEvent();
			QueueDoDialogue("dGroat_root");
			
		}
	}
	/// <summary>
	/// Queues five subtitle lines after activating notes: a blank 2 s line, then four loaded lines,
	/// for about 11 s in total (2 + 2.5 + 2.5 + 2 + 2).
	/// </summary>
	private void PushSprySubtitles()
	{
		NCGUI.ActivateNotes();
		NCGUI.PushSubtitleLine(" ", 2f);
		NCGUI.PushSubtitleLine(FileLoader.GetLineContent(4578), 2.5f);
		NCGUI.PushSubtitleLine(FileLoader.GetLineContent(4579), 2.5f);
		NCGUI.PushSubtitleLine(FileLoader.GetLineContent(4580), 2f);
		NCGUI.PushSubtitleLine(FileLoader.GetLineContent(4581), 2f);
	}
	/// <summary>
	/// Invoked by name near the end of the song sequence to clear the lines pushed by
	/// PushSprySubtitles.
	/// </summary>
	private void PurgeSubtitles()
	{
		NCGUI.PurgeSubtitles();
	}
	
	/// <summary>
	/// Invoked by name as the last queued step of each item scene, so it reads flags already set by
	/// the preceding QueueSetFlag steps. Example: with only groatDeeds missing, it shows 2812 and
	/// 2813 and skips 2814, because groatLoved and groatTactics are both set.
	/// </summary>
	private void PrivateerCheck()
	{
		if (!GetFlag("groatDeeds") || !GetFlag("groatLoved") || !GetFlag("groatTactics"))
		{
			QueueBlockTouchEvent();
			
			QueueDisplayStringWithNumber(2812);
			
			if (!GetFlag("groatDeeds"))
			{	
				QueueDisplayStringWithNumber(2813);
				
				// Shown only when another flag besides groatDeeds is also missing.
				if (!GetFlag("groatLoved") || !GetFlag("groatTactics"))
					QueueDisplayStringWithNumber(2814);
			}	
			
			if (!GetFlag("groatLoved"))
			{
				QueueDisplayStringWithNumber(2815);
				// In the same way, 2816 follows 2815 only when groatTactics is missing too.
				if (!GetFlag("groatTactics"))
					QueueDisplayStringWithNumber(2816);
			}	
				
			if (!GetFlag("groatTactics"))
			{
				QueueDisplayStringWithNumber(2817);
			}
			// The Book reminder appears once, because admonishedBook blocks repeats. It also needs
			// groatDeeds set and a Book still in the inventory.
			if (GetFlag("groatDeeds") && ObjectIsInInventory("Book") && !GetFlag("admonishedBook"))
			{
				QueueWait(0.5f);
				
				QueueAnimationForProtagonist("Downward");
				
				QueueDisplayStringWithNumber(2818);
				QueueSetFlag("admonishedBook", true);
			}	
			QueueUnblockTouchEvent();
		}
		else if (GetFlag("groatDeeds") && GetFlag("groatLoved") && GetFlag("groatTactics"))
		{
			
			// This branch is reached exactly when all three flags are set, which is the complement
			// of the first test.
			QueueBlockTouchEvent();
			QueueDisplayStringWithNumber(2819);
			QueueDisplayStringWithNumber(2820);
			QueueDisplayStringWithNumber(2821);
			QueueDisplayStringWithNumber(2822);
			QueueGeneralGive("Groat", "Nelly", "ModifiedInteract", "Interact", 0.7f, new Vector3(10.41652f, -3.244467f, 21.9f), new Vector3(10.41652f, -3.244467f, 21.9f), 0.786f, "RightUpward", "RightUpward");
			CollectToInventory("Papers Marque");
			QueueSetFlag("gotPapersMarque", true);
			QueueSetFlag("isPrivateer", true);

			QueueWait(1f);
			QueueSetFlag("justBecamePrivateer", true);
			QueueWait(0.5f);
			MoveNellyToPosition(new Vector3(7.201129f, -4.547727f, 21.8f));
			QueueAnimationForProtagonist("RightUpward");
			QueueWait(0.3f);
			QueueUnblockTouchEvent();
			QueueInvokeInFunctionCalls("ActTwoCheck");
		}
	}
	/// <summary>
	/// Routes the used item by name. Any name containing conch or shell, ignoring case (for example
	/// Shell Phone), goes to the song branch. Book and Amputation must match exactly, case
	/// included. Anything else gets 2846.
	/// </summary>
	public override void InteractInventory(RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory)
	{
		if (activeInventory.IndexOf("conch", StringComparison.OrdinalIgnoreCase) >= 0 || activeInventory.IndexOf("shell", StringComparison.OrdinalIgnoreCase) >= 0)
		{
			// The shell does nothing until both spryShell and gotShellPhones are set; until then
			// 2832 is shown.
			if (GetFlag("spryShell") && GetFlag("gotShellPhones"))
			{
			// Without sprySingingFolk the shell is refused with two lines. Once groatLoved is set
			// it gives 2831, so the song only plays while groatLoved is still false.
			if (!GetFlag("sprySingingFolk"))
			{
				QueueDisplayStringWithNumber(2824);
				QueueDisplayStringWithNumber(2825); 
			}
			else if (!GetFlag("groatLoved"))
			{
				QueueBlockTouchEvent();
				QueueDisplayStringWithNumber(2826);
				MoveNellyToPosition(new Vector3(11.09f, -3.244467f, 21.9f));
				QueueAnimationForProtagonist("RightUpward");
				QueueWait(0.1f);
				QueueHalflongInteractAnimation();
				QueueMakeVisibleByName("Conchita");
				MoveNellyToPosition(new Vector3(7.201129f, -4.547727f, 21.8f));
				QueueAnimationForProtagonist("RightUpward");
				QueueWait(0.3f);
				// The song runs in this order: sound ducked, verse 11 added on Conchita, subtitles
				// pushed, 8 s of playback, then StopSong starts the fade. Ducking is undone 0.5 s
				// later while Update is still fading.
				QueueInvokeInFunctionCalls("DuckToSilence");
				PlayVerseNo(11); //plays spry singing folk verse 
				
				QueueInvokeInThisObject("PushSprySubtitles");
				QueueWait(8f);
				QueueInvokeInThisObject("StopSong");
				QueueWait(0.5f);
				QueueInvokeInFunctionCalls("UndoDuckToSilence");
				QueueAnimationWithNameForObjectName("Alt1", "Groat");
				QueueWait(0.3f);
				QueueInvokeInThisObject("PurgeSubtitles");
				QueueMakeInvisibleByName("Conchita");
				QueueSetFlag("groatLoved",true);
				QueueBlockTouchEvent();
				QueueWait(3f);
				QueueDisplayStringWithNumber(2827);
				QueueDisplayStringWithNumber(2828);
				QueueDisplayStringWithNumber(2829);
				QueueDisplayStringWithNumber(2830);
				// The Shell Phone is removed through theCalls' queue, after the closing lines.
				theCalls.QueueRemoveFromInventory("Shell Phone");
				QueueUnblockTouchEvent();
				QueueInvokeInThisObject("PrivateerCheck");
				
			}
			else
			{
				QueueDisplayStringWithNumber(2831); 
			}
			
		}
		else
		{
			QueueDisplayStringWithNumber(2832);
		}
		}
		else if (activeInventory.Equals("Book"))
		{
			// The book only counts once bookWritten is set; after groatDeeds is set, a second use
			// gives 2831.
			if (!GetFlag("bookWritten"))
			{
				QueueDisplayStringWithNumber(2833);
			}
			else if (!GetFlag("groatDeeds"))
			{
				QueueBlockTouchEvent();
				QueueDisplayStringWithNumber(2834);
				MoveNellyToPosition(new Vector3(11.09f, -3.244467f, 21.9f));
				QueueAnimationForProtagonist("RightUpward");
				QueueWait(0.1f);
				QueueHalflongInteractAnimation();
				QueueMakeVisibleByName("Bookitita");
				QueueWait(0.3f);
				MoveNellyToPosition(new Vector3(7.201129f, -4.547727f, 21.8f));
				QueueAnimationForProtagonist("RightUpward");
				QueueWait(0.3f);
				QueueSetFlag("groatDeeds",true);
				// Clears the selected item right away. The Book is not removed here, and
				// PrivateerCheck later tests for it to give its Book reminder.
				ResetActiveItemInInventory();
				QueueDisplayStringWithNumber(2835);
				QueueDisplayStringWithNumber(2836);
				QueueDisplayStringWithNumber(2837);
				MoveNellyToPosition(new Vector3(11.09f, -3.244467f, 21.9f));
				QueueAnimationForProtagonist("RightUpward");
				
				QueueWait(0.1f);
				QueueHalflongInteractAnimation();
				QueueMakeInvisibleByName("Bookitita");
				QueueWait(0.5f);
				MoveNellyToPosition(new Vector3(7.201129f, -4.547727f, 21.8f));
				QueueAnimationForProtagonist("RightUpward");
				QueueWait(0.3f);
				
				QueueUnblockTouchEvent();
				QueueInvokeInThisObject("PrivateerCheck");
				
			}
			else
			{
				QueueDisplayStringWithNumber(2831);
			}
		}
		else if (activeInventory.Equals("Amputation"))
		{
			// Amputation has no flag test, so every use replays this scene and sets groatTactics;
			// the item is removed during the scene.
			QueueBlockTouchEvent();
			QueueDisplayStringWithNumber(2841);
			MoveNellyToPosition(new Vector3(11.09f, -3.244467f, 21.9f));
			QueueAnimationForProtagonist("RightUpward");
			QueueWait(0.1f);
			QueueHalflongInteractAnimation();
			QueueMakeVisibleByName("Amputita");
			QueueWait(0.3f);
			MoveNellyToPosition(new Vector3(7.201129f, -4.547727f, 21.8f));
			QueueAnimationForProtagonist("RightUpward");
			QueueWait(0.3f);
			QueueSetFlag("groatTactics",true);
			QueueDisplayStringWithNumber(2842);
			QueueDisplayStringWithNumber(2843);
			QueueAnimationWithNameForObjectName("Alt1", "Groat");
			QueueWait(0.3f);
			QueueMakeInvisibleByName("Amputita");
			theCalls.QueueRemoveFromInventory("Amputation");
			QueueWait(0.5f);
			QueueDisplayStringWithNumber(2844);
			QueueDisplayStringWithNumber(2845);
			QueueUnblockTouchEvent();
			QueueInvokeInThisObject("PrivateerCheck");
			
		}
		else 
		{
			QueueDisplayStringWithNumber(2846);
		}
	}
	/// <summary>
	/// Builds the sound channel name with two digits: 7 gives verse_07 and 11 gives verse_11. The
	/// step plays on Conchita and goes into the after-movement queue of BackgroundEventsClass on
	/// the persistent object. If no object carries PersistentTag, nothing plays.
	/// </summary>
	private void PlayVerseNo(int no)
	{
	GameObject gob = GameObject.FindGameObjectWithTag("PersistentTag");
	if (gob) 
		{
		BackgroundEventsClass bgEvents = gob.GetComponent<BackgroundEventsClass>();
		EffectsPlayer ef = gob.GetComponent<EffectsPlayer>();
		string chan;
		if (no < 10)
			chan = "verse_0" + no;
		else chan = "verse_" + no;
		AnimationStep step = new AnimationStep();
		step.PlaySound(ef, chan, true);
		step.SetSoundSource ("Conchita");
		bgEvents.AddToAfterMovementAnimationQueue(step);
		}
	}
	public override void InteractSebastian(RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory) 
	{	
		QueueDisplayStringWithNumber(4652);
		QueueDisplayStringWithNumber(4653);
	}
	
	/// <summary>
	/// Invoked by name 8 s into the song sequence. It only raises fadeOutSpry; Update does the
	/// fading.
	/// </summary>
	public void StopSong()
	{
		fadeOutSpry = true;
	}
	public void Update()
	{
		if (fadeOutSpry)
		{
			// While Conchita cannot be found, the lookup is retried every frame and fadeOutSpry
			// stays true.
			if (cs == null)
			{
			GameObject magoff = theCalls.GameObjectFind("Conchita");
			if (magoff) cs = magoff.GetComponent < AudioSource > ();
			}
			if (cs)
			{
				float vol = cs.volume;
				// Volume drops by 0.2 per second, so a source at volume 1 reaches 0 after about 5
				// s, and fading then stops.
				vol -= 0.2f * Time.deltaTime;
				cs.volume = vol;
				if (vol <= 0f) fadeOutSpry = false;
				
			}
		}
	}
	
}
