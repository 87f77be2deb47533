/*
 * Drives the credits overlay and the sequence that follows it. On start it shows the overlay, sets
 * the seenCredits flag and may queue four subtitle lines. AfterCredits1 stops the credits
 * animation and song, restarts the background sound at zero volume and may queue two more lines.
 * It then plays a language-specific effect, waits for the effect's length and loads level 33. It
 * uses theCalls, persist, theAppInfos and the Queue methods, which are not declared in this class.
 * GotoVolcano is a shortcut to level 33 through the persistent object.
 */
using UnityEngine;

using System;

using UnityEngine.SceneManagement;

public class CreditsLoader : BackgroundClassInteractive{
	// Use this for initialization
	void Start () {
		NCGUI.LoadAndShowOverlayFromResources("CreditsOverlayFromVolcano", null);

		theCalls.SetFlag("seenCredits", true);





		string mustSubtitle = PersistentScript.GetStaticSystemLanguage();
		
		
		// Among languages other than EN and DE, only ES, FR and IT get subtitles, and each pushes
		// the same four lines; a language such as "PT" gets none. EN gets subtitles when the
		// device language isn't English or VolumeSound is below 1; for DE only the volume test
		// applies.
		if(!mustSubtitle.Equals("EN") && !mustSubtitle.Equals("DE"))
		{
			if(mustSubtitle.Equals("ES"))
			{
				NCGUI.PushSubtitleLine(FileLoader.GetLineContent(4840), 4.6f);
				NCGUI.PushSubtitleLine(FileLoader.GetLineContent(4841), 4.4f);
				NCGUI.PushSubtitleLine(FileLoader.GetLineContent(4842), 4.0f);
				NCGUI.PushSubtitleLine(FileLoader.GetLineContent(4843), 2.0f);
			}
			else if(mustSubtitle.Equals("FR"))
			{
				NCGUI.PushSubtitleLine(FileLoader.GetLineContent(4840), 4.6f);
				NCGUI.PushSubtitleLine(FileLoader.GetLineContent(4841), 4.4f);
				NCGUI.PushSubtitleLine(FileLoader.GetLineContent(4842), 4.0f);
				NCGUI.PushSubtitleLine(FileLoader.GetLineContent(4843), 2.0f);
			}
			else if(mustSubtitle.Equals("IT"))
			{
				NCGUI.PushSubtitleLine(FileLoader.GetLineContent(4840), 4.6f);
				NCGUI.PushSubtitleLine(FileLoader.GetLineContent(4841), 4.4f);
				NCGUI.PushSubtitleLine(FileLoader.GetLineContent(4842), 4.0f);
				NCGUI.PushSubtitleLine(FileLoader.GetLineContent(4843), 2.0f);
			}
		}
		else if((mustSubtitle.Equals("EN") && Application.systemLanguage != SystemLanguage.English) || PersistentScript.VolumeSound < 1)
		{
			NCGUI.PushSubtitleLine(FileLoader.GetLineContent(4840), 4.6f);
			NCGUI.PushSubtitleLine(FileLoader.GetLineContent(4841), 4.4f);
			NCGUI.PushSubtitleLine(FileLoader.GetLineContent(4842), 4.0f);
			NCGUI.PushSubtitleLine(FileLoader.GetLineContent(4843), 2.0f);
		}
	}












	public void AfterCredits1()
	{

		// Disabling the Animator and the song's AudioSource stops them without removing their
		// objects.
		GameObject iP = theCalls.GameObjectFind("ImageParts");

		if(iP)
		{
			Animator imPa = iP.GetComponent<Animator>();
			if(imPa){
				imPa.enabled = false;
			}
		}

		GameObject bgS = theCalls.GameObjectFind("Credits Song");

		if(bgS)
		{
			AudioSource bgSo = bgS.GetComponent<AudioSource>();
			if(bgSo)
				bgSo.enabled = false;
		}

		GameObject theBGKeepSound = theCalls.GameObjectFind("BGSound");

		if(theBGKeepSound)
		{
			AudioSource bgkk = theBGKeepSound.GetComponent<AudioSource>();

			if(bgkk)
			{
				bgkk.enabled = true;
				// The sound starts at volume 0, so it is silent until something raises its volume.
				bgkk.volume = 0.0f;

				bgkk.Play();
			}
		}




		// Uses the same language rule as Start, here for the two post-credit lines.
		string mustSubtitle = PersistentScript.GetStaticSystemLanguage();
		
		if(!mustSubtitle.Equals("EN") && !mustSubtitle.Equals("DE"))
		{
			if(mustSubtitle.Equals("ES"))
			{
				NCGUI.PushSubtitleLine(FileLoader.GetLineContent(4844), 2.5f);
				NCGUI.PushSubtitleLine(FileLoader.GetLineContent(4845), 3.0f);
			}
			else if(mustSubtitle.Equals("FR"))
			{
				NCGUI.PushSubtitleLine(FileLoader.GetLineContent(4844), 2.5f);
				NCGUI.PushSubtitleLine(FileLoader.GetLineContent(4845), 3.0f);
			}
			else if(mustSubtitle.Equals("IT"))
			{
				NCGUI.PushSubtitleLine(FileLoader.GetLineContent(4844), 2.5f);
				NCGUI.PushSubtitleLine(FileLoader.GetLineContent(4845), 3.0f);
			}
		}
		else if((mustSubtitle.Equals("EN") && Application.systemLanguage != SystemLanguage.English) || PersistentScript.VolumeSound < 1)
		{
			NCGUI.PushSubtitleLine(FileLoader.GetLineContent(4844), 2.5f);
			NCGUI.PushSubtitleLine(FileLoader.GetLineContent(4845), 3.0f);
		}













		// The wait falls back to 6 seconds when the persistent object has no EffectsPlayer.
		// Otherwise it equals the effect's length, so the level load comes right after the effect.
		float timeDelay = 6.0f;
		EffectsPlayer myPlay = persist.GetComponent<EffectsPlayer>();

		string gonnaEffect = "SebnPostCred";
		// German audio picks the DE variant, and that variant's length then sets the wait.
		if(theAppInfos.GetTheAudioLanguage().Equals("DE"))
			gonnaEffect = "SebnPostCredDE";

		if(myPlay)
		{
			timeDelay = myPlay.GetEffectsLength(gonnaEffect);
		}

		
		// These are queued in this order: the effect, the wait of timeDelay, then the load of
		// level 33.
		QueueDoSoundEffect(gonnaEffect);
		QueueWait(timeDelay);
		QueueLevelLoad(33);


	}
	
	
	
	public void GotoVolcano()
	{
		GameObject perSap = GameObject.FindGameObjectWithTag("PersistentTag");
		if(perSap)
		{
			BackgroundEventsClass thePers = perSap.GetComponent<BackgroundEventsClass>();
			if(thePers)
			{
				// Skips AfterCredits1's sound and subtitles. Nothing happens if the persistent
				// object or its BackgroundEventsClass is missing.
				thePers.LoadLevelForApp(33, false, 1.0f);
			}
		}
	}


}
