using UnityEngine;

public class LocalizeIntroSubtitle : MonoBehaviour {
	
	public void Localize()
	{
		GameObject temp = GameObject.Find("Background");
		if(temp)
		{
			LoadingSceneScript _LoadingSceneScript = temp.GetComponent<LoadingSceneScript>();
			if(_LoadingSceneScript)
			{
				_LoadingSceneScript.StopMusic();
			}
		}

		string lang = PersistentScript.GetStaticSystemLanguage();
		
		// Only EN and DE reach the else-if; unlisted codes enter this branch and match nothing.
		if(!lang.Equals("EN") && !lang.Equals("DE"))
		{
			if(lang.Equals("ES"))
			{
				EnableGUI();
				NCGUI.PushSubtitleLine(" ",5);
				NCGUI.PushSubtitleLine(FileLoader.GetLineContent(4639),5);
				NCGUI.PushSubtitleLine(FileLoader.GetLineContent(4640),5);
				NCGUI.PushSubtitleLine(FileLoader.GetLineContent(4641),10);
				NCGUI.PushSubtitleLine(FileLoader.GetLineContent(4642),7);

			}else
			if(lang.Equals("FR"))
			{
				EnableGUI();
				NCGUI.PushSubtitleLine(" ",5);
				NCGUI.PushSubtitleLine(FileLoader.GetLineContent(4639),5);
				NCGUI.PushSubtitleLine(FileLoader.GetLineContent(4640),5);
				NCGUI.PushSubtitleLine(FileLoader.GetLineContent(4641),10);
				NCGUI.PushSubtitleLine(FileLoader.GetLineContent(4642),7);
			}else
			if(lang.Equals("IT"))
			{
				EnableGUI();
				NCGUI.PushSubtitleLine(" ",5);
				NCGUI.PushSubtitleLine(FileLoader.GetLineContent(4639),5);
				NCGUI.PushSubtitleLine(FileLoader.GetLineContent(4640),5);
				NCGUI.PushSubtitleLine(FileLoader.GetLineContent(4641),10);
				NCGUI.PushSubtitleLine(FileLoader.GetLineContent(4642),7);
			}
		}else if((lang.Equals("EN") && Application.systemLanguage != SystemLanguage.English) || PersistentScript.VolumeSound<1)
		{//if the system language is not english or the sound is off, also show the subs
			EnableGUI();
			NCGUI.PushSubtitleLine(" ",5);
			NCGUI.PushSubtitleLine(FileLoader.GetLineContent(4639),5);
			NCGUI.PushSubtitleLine(FileLoader.GetLineContent(4640),5);
			NCGUI.PushSubtitleLine(FileLoader.GetLineContent(4641),10);
			NCGUI.PushSubtitleLine(FileLoader.GetLineContent(4642),7);
		}
	}

	/// <summary>
	/// Activates the NCGUI and subtitle objects held by the intro's SequenceManager, found by
	/// object name. If either is missing it is skipped, and the subtitle lines are pushed anyway.
	/// </summary>
	private void EnableGUI()
	{
		GameObject ncguiObject = null;
		GameObject subsObject = null;
		GameObject temp = GameObject.Find("SequenceHandlerFor:IntroSequence");
		
		if(temp)
		{
			SequenceManager bb = temp.GetComponent<SequenceManager>();
			if(bb)
			{
				ncguiObject = bb.GetNCGUIObject();
				subsObject = bb.GetSubs();
			}
		}
		
		if(ncguiObject!=null)
		{
			ncguiObject.SetActive(true);
		}
		if(subsObject!=null)
		{
			subsObject.SetActive(true);
		}
	}
}
