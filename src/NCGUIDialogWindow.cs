/*
 * Drives the save/load dialog. The caller sets the mode with ConfigureMode and fills the per-mode
 * lists, and the lists report picks back through SelectionCallback. Update watches the typed name
 * and decides whether accepting is allowed and whether it would replace a save. TriggerAccept then
 * either shows the replace warning or dismisses the dialog, fades out and calls LoadIt or SaveIt
 * after a short delay. Preview textures and sprites live in static fields and are destroyed before
 * each replacement.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class NCGUIDialogWindow : MonoBehaviour {
	//whether saving or loading, selects right ui element set
	public enum DialogModeID
	{
		Load,
		Save
	};

	//used to set up ui stuff that depends on mode (saving or loading)
	//does the show and hide stuff on members of the list, too
	[System.Serializable]
	public struct visibilityBindingSetEntry
	{
		public DialogModeID set;
		public GameObject Element;
	}
	[System.Serializable]
	public struct modeListEntry
	{
		public DialogModeID set;
		public NCGUIGenericUIList List;
	}
	public Text Header;

	//what does what
	public visibilityBindingSetEntry[] configurationSets;

	//two lists for the save and load menus
	public modeListEntry[] modeLists;

	//accept saving or loading
	public Button AcceptButton;
	//game says it's already there
	public GameObject replaceWarning;

	//fullscreen texture, put over game not to see jarrings of accepting
	public GameObject Blackness;
	public GameObject LoadingBlackness;
	
	public Image ImagePreview;

	//text field to save to
	public InputField WatchedInput;
	string lastWatchedInput;
	
	string lastSelected=string.Empty;//has to be there or else c## keeps old selected while c++ is fixing its display
	
	public bool replaceInput;
	public bool replaceChoice;
	/// <summary>
	/// Static, so every dialog instance shares them; Update writes them and TriggerAccept reads
	/// them.
	/// </summary>
	static bool valid = false;
	static bool veryComplicated = false;

	static Sprite lastImage;
	static Texture2D lastTexture;
	bool kbActive=false;

	bool dismissed;
	bool loadIt = false;
	public string PrepopulatedSaveField = string.Empty;

	DialogModeID lastMode;

	/// <summary>
	/// Maps a loaded level number to a text line ID used for the suggested save name; 0 means no
	/// suggestion.
	/// </summary>
	Dictionary<int, int> levelToID = new Dictionary<int, int>()
		{
			{ 1, 6100},//katakana
			{ 2, 6115},//hot springs from intro
			{ 3, 6132},//tamasaburo
			{ 4, 6153},//hot springs with venus
			{ 5, 6160},//secret
			{ 6, 6174},//derby chicken
			{ 7, 6181},//secret
			{ 8, 6193},//secret
			{ 9, 6201},//slushii K
			{ 10, 6211},//street freaks
			{ 11, 6609},//wwi office
			{ 12, 6222},//slushii R
			{ 13, 6224},//slushii S
			{ 14, 6257},//volcano radio pt thru
			{ 15, 6267},//hide and seek
			{ 16, 6227},//hide and seek
			{ 17, 6221},//hide and seek
			{ 18, 6286},//hide and seek
			{ 19, 6308},//college
			{ 20, 6338},//college
			{ 21, 6347},//college
			{ 22, 6285},//college
			{ 23, 6601},//wwi office
			{ 24, 6409},//wwi office
			{ 25, 6389},//wwi office
			{ 26, 6391},//wwi office
			{ 27, 6394},//wwi office
			{ 28, 6396},//wwi office
			{ 29, 6421},//wwi office
			{ 30, 6430},//wwi office
			{ 31, 6437},//wwi office
			{ 32, 6453},//kiss
			{ 33, 6460},//volcano radio
			{ 34, 0},//last scene from volcano radio
			{ 35, 6146},//mission from square
			{ 36, 6484},//NCIS opening scene
			{ 37, 6208},//tails
			{ 38, 6256}//tails
		};

	/// <summary>
	/// Returns at once if a suggestion already exists, or if the level is 0, unmapped or mapped to
	/// 0. If any save name contains the base name, the lowest free number from 1 to 999 is
	/// appended. Example: saves "Foo", "Foo 1" and "Foo 3" give IDs {1, 3}, because "Foo" leaves an
	/// empty suffix that fails to parse. The result is "Foo 2".
	/// </summary>
	void PopulateSaveField()
	{
		if(!PrepopulatedSaveField.Equals(string.Empty))
			return;

		int level = PersistentScript.GetLoadedLevel();
		if(level==0)
			return;
		if(!levelToID.ContainsKey(level))
			return;
		
		int savegameSceneName = levelToID[level];
		if(savegameSceneName==0)
			return;
		
		PrepopulatedSaveField= FileLoader.GetLineContent(savegameSceneName);

		string[] saves = NCPlayerPrefs.GetWrittenSaves();
		int someID = 0;
		bool containsIt = false;
		List<int> existingIDs = new List<int>();
		foreach(string s in saves)
		{
			if(s.Contains(PrepopulatedSaveField))
			{
				containsIt=true;
				int idt;
				if(!int.TryParse(s.Substring(PrepopulatedSaveField.Length), out idt))
					continue;
				if(!existingIDs.Contains(idt))
					existingIDs.Add(idt);
			}
		}
		if(containsIt)
		{
			// If every number from 1 to 999 is taken, someID stays 0 and " 0" is appended.
			for(int x=1; x<1000; x++)
			{
				if(someID==0)
					if(!existingIDs.Contains(x))
						someID=x;
			}
			PrepopulatedSaveField= PrepopulatedSaveField + " "+someID;
		}
	}

	/// <summary>
	/// Each time the dialog opens, the accept button starts disabled and dimmed to 20% alpha. The
	/// watched text and the selection are cleared, so a previous opening cannot leave it enabled.
	/// </summary>
	void OnEnable () 
	{
		PopulateSaveField();
		if(AcceptButton)
		{
			AcceptButton.interactable=false;
			Color tempC = new Color(1, 1, 1, 0.2f);
			AcceptButton.image.color = tempC;
		}

		if(WatchedInput)
		{
			lastWatchedInput=string.Empty;
		}
		lastSelected=string.Empty;
		dismissed = false;
	}
	
	public void Accept ()
	{
	}
	void Start()
	{
		// Every mode list reports picks to SelectionCallback, which is how lastSelected and the
		// preview get set.
		foreach(modeListEntry mle in modeLists)
		{
			if(mle.List)
				mle.List.AddCallback(SelectionCallback);
		}
	
	}
	
	/// <summary>
	/// Called by name through Invoke from TriggerAccept, so renaming it breaks the load, and the
	/// same holds for SaveIt. The dialog hides only when no replace flag is still set.
	/// </summary>
	void LoadIt()
	{
		NCPlayerPrefs.LoadGame(lastSelected);
		if(this && !replaceInput && !replaceChoice)
		{
			if(gameObject)
				gameObject.SetActive(false);
		}
	}

	void SaveIt()
	{
		NCPlayerPrefs.SaveGame(lastSelected, lastWatchedInput, NCGUI.GetLastSnapshotTexture());

		if(this && !replaceInput && !replaceChoice)
		{
			if(gameObject)
				gameObject.SetActive(false);
		}
	}
	
	bool activateAB;
	/// <summary>
	/// Only raises a flag. In save mode, Update moves controller focus to the accept button and
	/// keeps the flag until a joystick is found.
	/// </summary>
	public void ActivateAcceptButton()
	{
		activateAB=true;
	}
	bool alreadyPrepopulated;
	void Update()
	{
		if(dismissed) return;

		if(activateAB)
		{

			if(lastMode==DialogModeID.Save)
			{
				if(NCConsoleInputModule.JoysticksFound())
				{
					EventSystem.current.SetSelectedGameObject(AcceptButton.gameObject); 
					activateAB=false;
				}
			}
		}


		if(WatchedInput)
		{

			bool resetContent = false;
			// alreadyPrepopulated is not reset in OnEnable, so the suggestion fills an empty field
			// once per component.
			if(!alreadyPrepopulated && lastMode==DialogModeID.Save)
				if(WatchedInput.text.Equals(string.Empty))
				{
					WatchedInput.text=PrepopulatedSaveField;
					alreadyPrepopulated=true;
					resetContent = true;
				}


			if(WatchedInput.text!=lastWatchedInput)
			{
			//check if restricted chars
				string checkContent=WatchedInput.text;
				// Names containing '.', ':', '/', '\' or '!' are refused by restoring the previous
				// text. It returns before lastWatchedInput is updated.
				if(
				   (checkContent.IndexOf('.')>-1)||
				   (checkContent.IndexOf(':')>-1)||
				   (checkContent.Contains(@"/"))||
				   (checkContent.Contains(@"\"))||
				   (checkContent.IndexOf('!')>-1)
				  )
				{
					WatchedInput.text=lastWatchedInput;
					return;
				}
				
				lastWatchedInput=WatchedInput.text;
				

				
				int insertErr=0;
				int replaceErr=0;
				
				replaceInput=false;
				
				if(
				   (lastWatchedInput.IndexOf('.')>-1)||
				   (lastWatchedInput.IndexOf(':')>-1)||
				   (lastWatchedInput.Contains(@"/"))||
				   (lastWatchedInput.Contains(@"\"))||
				   (lastWatchedInput.IndexOf('!')>-1)
				   )
				{
					insertErr++;
				}
				else
				{
				
					
					// Only an exact name match counts. Typing an existing save's name while a
					// different entry is selected is invalid and sets veryComplicated. Otherwise
					// the save will replace that entry, so replaceInput is set.
					string[] saves = NCPlayerPrefs.GetWrittenSaves();
					foreach(string s in saves)
					{
						if(s.Equals(lastWatchedInput))
						{
							if((!lastSelected.Equals(string.Empty))&&(!lastSelected.Equals(lastWatchedInput)))
							{
								insertErr++;
								replaceErr++;
							}
							else
							{
								replaceInput=true;
							}
						}
					}
				}
				if(insertErr>0)
				{
					valid=false;
				}
				else
				{
					valid=true;
				}
				if(replaceErr>0)
				{
					veryComplicated=true;
				}
				else
				{
					veryComplicated=false;
				}
				
				if(lastWatchedInput.Length>0 && valid)
				{
					
					if(AcceptButton)
					{
						AcceptButton.interactable=true;
						Color tempC = new Color(1, 1, 1, 1);
						AcceptButton.image.color = tempC;
					}
					
				}
				else
				{
					if(AcceptButton)
					{
						AcceptButton.interactable=false;
						Color tempC = new Color(1, 1, 1, 0.2f);
						AcceptButton.image.color = tempC;
					}
				}
			}
		}
	}

	/// <summary>
	/// The confirm path of the replace warning: clearing both flags lets TriggerAccept go straight
	/// to the save.
	/// </summary>
	public void SetReplaceFalse()
	{
		if(replaceWarning)
		{
			replaceWarning.SetActive(false);
		}
		replaceInput=false;
		replaceChoice=false;
		TriggerAccept();
	}
	internal void ClearModeList (NCGUIDialogWindow.DialogModeID p)
	{
		foreach(modeListEntry mle in modeLists)
		{
			if(mle.set==p)
			{
				if(mle.List)
				{
					mle.List.Clear();
				}
			}
		}
	}
	internal void PopulateList (NCGUIDialogWindow.DialogModeID p, string s)
	{
		foreach(modeListEntry mle in modeLists)
		{
			if(mle.set==p)
			{
				if(mle.List)
				{
					int id = NCPlayerPrefs.GetSaveIDByName(s);
					mle.List.Add(s, id);
				}
			}
		}
	}

	internal void ConfigureHeader (string p)
	{
		if(Header)
		{
			Header.text=p;
		}
	}
	public void NoToReplace()
	{
		if(replaceWarning)
			replaceWarning.SetActive(false);
	}
	internal void ActivateLast ()
	{
		foreach(modeListEntry mle in modeLists)
		{
			if(mle.set==DialogModeID.Load)
			{
				if(mle.List)
					mle.List.activateLastObject=true;
			}
		}
	}
	/// <summary>
	/// Update and TriggerAccept branch on lastMode, so this must run before the dialog is used.
	/// Elements bound to the mode are shown, every other bound element is hidden, and a leftover
	/// replace warning is closed.
	/// </summary>
	internal void ConfigureMode (DialogModeID p)
	{
		lastMode=p;
		foreach(visibilityBindingSetEntry vls in configurationSets)
		{
			if(vls.Element)
			{
				if(vls.set==p)
					vls.Element.SetActive(true);
				else
					vls.Element.SetActive(false);
			}
		}
		if(replaceWarning)
			replaceWarning.SetActive(false);
	}

	/// <summary>
	/// A non-empty pick becomes the target and enables the accept button. replaceChoice sends a
	/// later save through the replace warning. The old texture, sprite and override sprite are
	/// destroyed before a new preview, fetched by save ID, is wrapped in a full-texture,
	/// centre-pivot sprite.
	/// </summary>
	public void SelectionCallback (string s, int id) {
		if(s!=null)
		if(s!=string.Empty)
		{
			lastSelected=s;
			AcceptButton.interactable=true;
			Color tempC = new Color(1, 1, 1, 1);
			AcceptButton.image.color = tempC;
			replaceChoice=true;

			if(ImagePreview)
			{
				if(lastTexture!=null)
					GameObject.Destroy(lastTexture);
				lastTexture=null;
				lastTexture= NCPlayerPrefs.GetPreviewImage(id);
				if(lastTexture)
				{
					if(lastImage!=null)
						GameObject.Destroy(lastImage);
					lastImage=null;

					if(ImagePreview.overrideSprite)
						GameObject.Destroy(ImagePreview.overrideSprite);
					ImagePreview.overrideSprite=null;

					lastImage = Sprite.Create(lastTexture, new Rect(0.0f, 0.0f, lastTexture.width, lastTexture.height), new Vector2(0.5f, 0.5f));
					ImagePreview.overrideSprite=lastImage;
					ImagePreview.color=Color.white;
				}
			}

		}
	}
	/// <summary>
	/// Runs before a load or save starts. It also hides an Image named "Screenshot" by setting its
	/// alpha to 0.
	/// </summary>
	public void FreeImageMemory()
	{
		if(lastTexture!=null)
			GameObject.Destroy(lastTexture);
		lastTexture=null;
		if(lastImage!=null)
			GameObject.Destroy(lastImage);
		lastImage=null;

		if(ImagePreview)
		{
			if(ImagePreview.overrideSprite)
				GameObject.Destroy(ImagePreview.overrideSprite);
			ImagePreview.overrideSprite=null;
		}

		GameObject goScreenshot = GameObject.Find("Screenshot");
		if(goScreenshot) // old GUI
		{
			Image ss = goScreenshot.GetComponent<Image>();
			if(ss)
			{
			    Color32 saveColor=ss.color;
				saveColor.a=0;
				ss.color=saveColor;
			}
		}


	}
	public void TriggerAccept()
	{
		if(dismissed) return;
		switch (lastMode)
		{
		case DialogModeID.Load:// LOAD
			{
			    dismissed = true;
				FreeImageMemory();
				NCGUI.StartLoadingIndicator();
				BackgroundEventsClass.ActivateBlockTouchEventsForScript();
				Cursor.visible=false;

				GameObject interim = (GameObject)Resources.Load("InterimCamera");
				Instantiate(interim);
				// An interim camera is spawned from Resources, and the main camera is cut to the
				// UI layer and cleared to black.
				Camera.main.cullingMask = 1 << LayerMask.NameToLayer("UI");
				
				Camera.main.backgroundColor = Color.black;
				Camera.main.farClipPlane = 9.9f;
				Camera.main.nearClipPlane = 10.1f;
				Camera.main.clearFlags = CameraClearFlags.SolidColor;

				NCGUI.StartLoadingIndicator();

				// timeScale is set back to 1 because Invoke runs on scaled time, and a paused game
				// would never fire the delayed LoadIt or SaveIt.
				Time.timeScale=1;
				NCGUI.StartTransition(NCGUI.TransitionTypes.fade, 8.0f, true);
				Invoke("LoadIt", 0.8f);
			}
			break;
		case DialogModeID.Save:// SAVE
			// With no replace flag set, a typed name with nothing selected becomes the target. The
			// save starts only if Update found the name valid.
			if(!replaceInput && !replaceChoice)
			{
				if(lastSelected==string.Empty) // allows replacing without choosing it in order to memorize that it'll replace
				{
					lastSelected=lastWatchedInput;
				}
				if(valid)
				{
					dismissed = true;
					FreeImageMemory();
					NCGUI.StartLoadingIndicator();

					Time.timeScale=1;
					NCGUI.StartTransition(NCGUI.TransitionTypes.fade, 8.0f, true);
					Invoke("SaveIt", 0.5f);
				}
			}
			else
			{
				// When replacing, the selected name is copied into lastWatchedInput so SaveIt
				// writes under it, and the warning waits for SetReplaceFalse. If veryComplicated
				// is set, nothing happens.
				if(!veryComplicated)
				{
					lastWatchedInput=lastSelected;
					replaceWarning.SetActive(true);
				}
			}
			break;
		}
	}
	/// <summary>
	/// This sprite is not kept in lastImage; FreeImageMemory destroys it through overrideSprite.
	/// </summary>
	internal void SetPreview (Texture2D tex)
	{
		if(!tex) return;
		if(!ImagePreview) return;
		Sprite prevSprite = Sprite.Create(tex, new Rect(0.0f, 0.0f, tex.width, tex.height), new Vector2(0.5f, 0.5f));
		ImagePreview.overrideSprite=prevSprite;
		ImagePreview.color=Color.white;
	}
}
