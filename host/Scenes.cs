using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

// The engine's part of the build's scenes: scene files are engine assets and are not written, so
// each registered scene is a method that builds the objects the game's code looks up in it, with
// plain components and no more. Rooms 1-39 and 41 have no scene data here and load empty.
public static class Scenes
{
	public const string LoadingScene = "00 LoadingScene";

	// Registers the build's scenes and loads scene 0, as the engine does when the game starts.
	public static void Start()
	{
		Register();
		Engine.LoadFirstScene(0);
	}

	public static void Register()
	{
		Engine.RegisterScene(0, LoadingScene, BuildLoadingScene);
		Engine.RegisterScene(40, "Loading", () => new GameObject("LevelLoader").AddComponent<LevelLoaderScript>());
		Engine.RegisterScene(42, "IntroLoader", () => new GameObject("IntroLoader").AddComponent<IntroLoaderScript>());
		Engine.RegisterScene(43, "HexEntry", () => new GameObject("Preloader").AddComponent<PreloaderScript>());
		Engine.RegisterPrefab("GUI/Overlays/Logos", () => Overlay("Logos"));
		Engine.RegisterPrefab("GUI/Overlays/PauseMenuOverlay", PauseMenuOverlay);
		Engine.RegisterPrefab("GUI/Overlays/FilePanelOverlay", FilePanelOverlay);
		Engine.RegisterPrefab("InterimCamera", () => new GameObject("InterimCamera", typeof(Camera)));
		Engine.RegisterPrefab("GUI/Overlays/SettingsMenuOverlay", SettingsMenuOverlay);
		Engine.RegisterPrefab("GUI/Overlays/ExtrasMenuOverlay", ExtrasMenuOverlay);
		Engine.RegisterPrefab("GUI/Overlays/RoguesGalleryOverlay", RoguesGalleryOverlay);
	}

	static void BuildLoadingScene()
	{
		PersistentObjects();
		GameObject camera = new GameObject("Main Camera", typeof(Camera), typeof(AudioListener));
		camera.tag = "MainCamera";
		GameObject background = new GameObject("Background", typeof(AudioSource), typeof(LoadingSceneScript));
		background.tag = "BackgroundTag";
		new GameObject("Blackout2", typeof(SpriteRenderer));
		IntroSequence();
	}

	// The objects of scene 0 that the game keeps (DontDestroyOnLoad) and every room needs: the
	// persistent object, which a scene 0 loaded again finds and does not hold twice, and the GUI.
	public static void PersistentObjects()
	{
		if (GameObject.FindGameObjectWithTag("PersistentTag") == null) Persistent();
		Gui();
	}

	public static GameObject Persistent()
	{
		GameObject go = new GameObject("PersistentSettings", typeof(PersistentScript), typeof(FunctionCalls), typeof(BackgroundEventsClass),
			typeof(Gui), typeof(Inventory), typeof(AudioSource), typeof(EffectsPlayer), typeof(FileLoader), typeof(AnimationLengthScript),
			typeof(AGSParser), typeof(VideoPlayer), typeof(GameCenterController), typeof(MoveObject));
		go.tag = "PersistentTag";
		BackgroundEventsClass events = go.GetComponent<BackgroundEventsClass>();
		events.ThePickerPrefab = Picker("Picker");
		events.TheCharacterPickerPrefab = Picker("CharacterPicker");
		events.ThePickerExitPrefab = Picker("ExitPicker");
		PersistentScript persistent = go.GetComponent<PersistentScript>();
		persistent.UnitsPerSecond = 3f;
		persistent.Mastermixer = new AudioMixer("Mastermixer", "Unpaused", "Paused", "LevelChange");
		persistent.unpaused = persistent.Mastermixer.FindSnapshot("Unpaused");
		persistent.paused = persistent.Mastermixer.FindSnapshot("Paused");
		persistent.levelChange = persistent.Mastermixer.FindSnapshot("LevelChange");
		return go;
	}

	// A picker prefab: touch builds show it over a tapped hotspot; its left half is a left click,
	// its right half a right click.
	static GameObject Picker(string name)
	{
		return Engine.BuildAsset(() =>
		{
			GameObject picker = new GameObject(name, typeof(SpriteRenderer), typeof(BoxCollider), typeof(MoveObject));
			picker.tag = "PickerTag";
			picker.GetComponent<BoxCollider>().size = new Vector3(2f, 1f, 0.1f);
			return picker;
		});
	}

	// A part of the GUI: it takes no room on the screen until the game gives it some.
	static GameObject Child(GameObject parent, string name, params Type[] components)
	{
		GameObject go = new GameObject(name, components);
		go.transform.SetParent(parent.transform, false);
		if (go.transform is RectTransform rect) rect.sizeDelta = Vector2.zero;
		return go;
	}

	static GameObject Gui()
	{
		GameObject root = new GameObject("NCootalotGUI", typeof(RectTransform), typeof(Canvas), typeof(GraphicRaycaster), typeof(NCGUI));
		Child(root, "EventSystem", typeof(EventSystem), typeof(StandaloneInputModule));
		NCGUI gui = root.GetComponent<NCGUI>();
		gui.SpeakBox = SpeakBox(root);
		// The choice list is the dialogue base: PopChoice shows the base, picking a choice hides the list.
		gui.DialogChoices = List(root, "DialogChoices");
		gui.DialogueBase = gui.DialogChoices.gameObject;
		gui.InventoryChoices = List(root, "InventoryChoices");
		gui.inventoryPanel = Child(root, "InventoryPanel", typeof(RectTransform), typeof(NCGUIPullTabPanel)).GetComponent<NCGUIPullTabPanel>();
		gui.concealables = new GameObject[0];
		// Every other part NCGUI binds: an object of that name with the component the field holds.
		foreach (FieldInfo field in typeof(NCGUI).GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (field.GetValue(gui) != null) continue;
			if (field.FieldType == typeof(GameObject)) field.SetValue(gui, Child(root, field.Name, typeof(RectTransform), typeof(Image)));
			else if (typeof(Component).IsAssignableFrom(field.FieldType))
				field.SetValue(gui, Child(root, field.Name, typeof(RectTransform), field.FieldType == typeof(Transform) ? typeof(RectTransform) : field.FieldType).GetComponent(field.FieldType));
		}
		return root;
	}

	// The speech bubble template that NCGUI clones for each line: its text, tails and rails.
	static GameObject SpeakBox(GameObject root)
	{
		GameObject speakBox = Child(root, "SpeakBox", typeof(RectTransform), typeof(NCGUISpeakBox), typeof(Image));
		NCGUISpeakBox box = speakBox.GetComponent<NCGUISpeakBox>();
		box.background = speakBox.GetComponent<Image>();
		box.BubbleRegion = Child(speakBox, "BubbleRegion", typeof(RectTransform)).GetComponent<RectTransform>();
		box.MaxWidth = Child(speakBox, "MaxWidth", typeof(RectTransform)).GetComponent<RectTransform>();
		box.MaxWidth.sizeDelta = new Vector2(400, 200);
		box.content = Child(box.MaxWidth.gameObject, "Content", typeof(RectTransform), typeof(Text)).GetComponent<Text>();
		box.nippleBottomLeft = Child(speakBox, "NippleBottomLeft", typeof(RectTransform), typeof(Image));
		box.nippleBottomRight = Child(speakBox, "NippleBottomRight", typeof(RectTransform), typeof(Image));
		box.nippleTopLeft = Child(speakBox, "NippleTopLeft", typeof(RectTransform), typeof(Image));
		box.nippleTopRight = Child(speakBox, "NippleTopRight", typeof(RectTransform), typeof(Image));
		box.nippleRailF = Child(speakBox, "RailFrom", typeof(RectTransform)).transform;
		box.nippleRailT = Child(speakBox, "RailTo", typeof(RectTransform)).transform;
		box.nippleRailTopF = Child(speakBox, "RailTopFrom", typeof(RectTransform)).transform;
		box.nippleRailTopT = Child(speakBox, "RailTopTo", typeof(RectTransform)).transform;
		return speakBox;
	}

	// A choice list: its elements are clones of the prototype element.
	static NCGUIGenericUIList List(GameObject root, string name)
	{
		GameObject list = Child(root, name, typeof(RectTransform), typeof(VerticalLayoutGroup), typeof(NCGUIGenericUIList));
		NCGUIGenericUIList ui = list.GetComponent<NCGUIGenericUIList>();
		ui.spacingPlacer = list.GetComponent<VerticalLayoutGroup>();
		ui.PrototypicalElement = Child(list, "Element", typeof(RectTransform), typeof(Text), typeof(Button), typeof(NCGUIGenericUIListElement));
		ui.ScrollObjects = new GameObject[0];
		return ui;
	}

	// The start menu: the animated intro sequence with the menu's buttons, each button's onClick
	// calling the SequenceFunctions method it stands for.
	static void IntroSequence()
	{
		GameObject intro = new GameObject("IntroSequence", typeof(Animator), typeof(AudioSource), typeof(SequenceFunctions));
		intro.GetComponent<Animator>().AddParameter("Lang", AnimatorControllerParameterType.Int);
		intro.GetComponent<Animator>().AddParameter("tLeadIn", AnimatorControllerParameterType.Trigger);
		SequenceFunctions menu = intro.GetComponent<SequenceFunctions>();
		GameObject buttons = Child(intro, "MenuButtonList", typeof(RectTransform), typeof(VerticalLayoutGroup));
		Child(intro, "MenuShadowList", typeof(RectTransform), typeof(VerticalLayoutGroup));
		MenuButton(buttons, "StartGame", menu.PrimeNewGame);
		MenuButton(buttons, "Continue", menu.PrimeContinueGame);
		MenuButton(buttons, "Load", menu.PrimeLoadGame);
		MenuButton(buttons, "Settings", menu.PrimeSettings);
		MenuButton(buttons, "Extras", menu.PrimeExtras);
		MenuButton(buttons, "Quit", menu.PrimeQuit);
	}

	static void MenuButton(GameObject list, string name, UnityAction action)
	{
		GameObject go = Child(list, name, typeof(RectTransform), typeof(Text), typeof(Button));
		go.GetComponent<Text>().text = name;
		go.GetComponent<Button>().onClick.AddListener(action);
	}

	public static GameObject Overlay(string name)
	{
		return new GameObject(name, typeof(RectTransform));
	}

	static GameObject Button(GameObject parent, string name, UnityAction action)
	{
		GameObject go = Child(parent, name, typeof(RectTransform), typeof(Image), typeof(Button));
		go.GetComponent<Button>().image = go.GetComponent<Image>();
		if (action != null) go.GetComponent<Button>().onClick.AddListener(action);
		return go;
	}

	static Text Label(GameObject parent, string name, string text = "")
	{
		Text label = Child(parent, name, typeof(RectTransform), typeof(Text)).GetComponent<Text>();
		label.text = text;
		return label;
	}

	// A toggle whose change calls a handler that reads the toggle itself.
	static Toggle Toggle(GameObject parent, string name, UnityAction action)
	{
		Toggle toggle = Child(parent, name, typeof(RectTransform), typeof(Toggle)).GetComponent<Toggle>();
		Engine.AddVoidListener(toggle.onValueChanged, action);
		return toggle;
	}

	// The pause menu over a room: save, load, settings, back to the game, quit.
	static GameObject PauseMenuOverlay()
	{
		GameObject go = new GameObject("PauseMenuOverlay", typeof(RectTransform), typeof(NCGUIOverlay));
		NCGUIOverlay overlay = go.GetComponent<NCGUIOverlay>();
		overlay.PauseGameOnLoad = true;
		Button(go, "SaveGame", overlay.SaveGameOverlay);
		Button(go, "LoadGame", overlay.LoadGameOverlay);
		Button(go, "Resume", overlay.CloseOverlay);
		Button(go, "QuitGame", overlay.QuitGame);
		return go;
	}

	// The file panel for saving and loading: the name field and the save list in save mode, the
	// list of saves in load mode, the picture of the chosen save, accept and the replace question.
	static GameObject FilePanelOverlay()
	{
		GameObject go = new GameObject("FilePanelOverlay", typeof(RectTransform), typeof(NCGUIOverlay), typeof(NCGUIDialogWindow));
		NCGUIDialogWindow panel = go.GetComponent<NCGUIDialogWindow>();
		// The panel hides itself after a save: the overlay then closes.
		go.GetComponent<NCGUIOverlay>().AutoTerminateOnInactive = go;
		panel.Header = Label(go, "Header");
		panel.WatchedInput = Child(go, "SaveName", typeof(RectTransform), typeof(InputField)).GetComponent<InputField>();
		NCGUIGenericUIList saveList = List(go, "SaveList"), loadList = List(go, "LoadList");
		panel.modeLists = new[]
		{
			new NCGUIDialogWindow.modeListEntry { set = NCGUIDialogWindow.DialogModeID.Save, List = saveList },
			new NCGUIDialogWindow.modeListEntry { set = NCGUIDialogWindow.DialogModeID.Load, List = loadList },
		};
		panel.configurationSets = new[]
		{
			new NCGUIDialogWindow.visibilityBindingSetEntry { set = NCGUIDialogWindow.DialogModeID.Save, Element = panel.WatchedInput.gameObject },
			new NCGUIDialogWindow.visibilityBindingSetEntry { set = NCGUIDialogWindow.DialogModeID.Save, Element = saveList.gameObject },
			new NCGUIDialogWindow.visibilityBindingSetEntry { set = NCGUIDialogWindow.DialogModeID.Load, Element = loadList.gameObject },
		};
		panel.ImagePreview = Child(go, "Preview", typeof(RectTransform), typeof(Image)).GetComponent<Image>();
		panel.AcceptButton = Button(go, "Accept", panel.TriggerAccept).GetComponent<Button>();
		panel.replaceWarning = Child(go, "ReplaceWarning", typeof(RectTransform));
		Button(panel.replaceWarning, "ReplaceYes", panel.SetReplaceFalse);
		Button(panel.replaceWarning, "ReplaceNo", panel.NoToReplace);
		return go;
	}

	// The settings: language and quality choices, text speed and the other toggles, the volume
	// steps and their shown values, the voice languages; closing it reloads the start after a
	// language change.
	static GameObject SettingsMenuOverlay()
	{
		GameObject go = new GameObject("SettingsMenuOverlay", typeof(RectTransform), typeof(NCGUIOverlay), typeof(SettingsScript));
		NCGUIOverlay overlay = go.GetComponent<NCGUIOverlay>();
		SettingsScript settings = go.GetComponent<SettingsScript>();
		overlay.InvokeOnClose = new UnityEvent();
		overlay.InvokeOnClose.AddListener(overlay.ReloadIntro);
		Toggle(go, "ToggleDE", settings.ToggleLanguageToGerman);
		Toggle(go, "ToggleEN", settings.ToggleLanguageToEnglish);
		Toggle(go, "ToggleIT", settings.ToggleLanguageToItalian);
		Toggle(go, "ToggleES", settings.ToggleLanguageToSpanish);
		Toggle(go, "ToggleFR", settings.ToggleLanguageToFrench);
		Toggle(go, "ToggleGood", settings.ToggleDisplayToGood);
		Toggle(go, "ToggleBetter", settings.ToggleDisplayToBetter);
		Toggle(go, "ToggleBest", settings.ToggleDisplayToBest);
		Toggle(go, "ToggleClick", settings.ClickToContinue);
		Toggle(go, "ToggleShake", settings.ToggleAntiShake);
		Toggle(go, "ToggleDyslexic", settings.ToggleDyslexic);
		Toggle(go, "ToggleTouch", settings.TouchScreen);
		settings.VOToggle = Toggle(go, "ToggleVO", settings.EnableEnglishVoiceOver).gameObject;
		settings.LanguageWarning = Child(go, "LanguageWarning", typeof(RectTransform));
		Button(settings.LanguageWarning, "AcceptWarning", settings.AcceptLanguageWarning);
		Button(settings.LanguageWarning, "DeclineWarning", settings.HideLanguageWarning);
		settings.LanguageWarning.SetActive(false);
		Label(go, "CurrentMusicValue");
		Label(go, "CurrentSoundValue");
		Button(go, "MusicUp", settings.IncreaseMusicVolume);
		Button(go, "MusicDown", settings.DecreaseMusicVolume);
		Button(go, "SoundUp", settings.IncreaseSoundVolume);
		Button(go, "SoundDown", settings.DecreaseSoundVolume);
		Button(go, "VoiceDE", settings.ToggleAudioToGerman);
		Button(go, "VoiceEN", settings.ToggleAudioToEnglish);
		Button(go, "VoiceIT", settings.ToggleAudioToItalian);
		Button(go, "VoiceES", settings.ToggleAudioToSpanish);
		Button(go, "VoiceFR", settings.ToggleAudioToFrench);
		Button(go, "VoiceOff", settings.ToggleAudioOff);
		return go;
	}

	// The extras: the links, the achievements, the version text that counts taps and the hidden
	// level button. The backers' gallery opens from here (TryPushOverlay "RoguesGalleryOverlay").
	static GameObject ExtrasMenuOverlay()
	{
		GameObject go = new GameObject("ExtrasMenuOverlay", typeof(RectTransform), typeof(NCGUIOverlay), typeof(ExtrasMobileSwitcher));
		NCGUIOverlay overlay = go.GetComponent<NCGUIOverlay>();
		ExtrasMobileSwitcher switcher = go.GetComponent<ExtrasMobileSwitcher>();
		Button(go, "News", overlay.ToNews);
		Button(go, "HiddenArmada", overlay.ToHiddenArmada);
		Button(go, "ASH", overlay.ToASH);
		Button(go, "Twitter", overlay.ToTwitter);
		Button(go, "Facebook", overlay.ToFacebook);
		Button(go, "Store", overlay.ToStore);
		Button(go, "Achievements", overlay.ToGameCenter);
		switcher.VersionText = Label(Button(go, "Version", switcher.VersionButtonClicked), "VersionText", "v1.0.");
		Button(go, "LevelJump", switcher.SetNewLevel);
		return go;
	}

	// The backers' gallery: the name list, the search field, the portrait with its nameplate and
	// the two plaques shown for a name without a portrait.
	static GameObject RoguesGalleryOverlay()
	{
		GameObject go = new GameObject("RoguesGalleryOverlay", typeof(RectTransform), typeof(NCGUIOverlay), typeof(RoguesGallery));
		RoguesGallery gallery = go.GetComponent<RoguesGallery>();
		gallery.NameList = List(go, "NameList");
		gallery.nameSearch = Child(go, "NameSearch", typeof(RectTransform), typeof(InputField)).GetComponent<InputField>();
		Engine.AddVoidListener(gallery.nameSearch.onValueChanged, gallery.FireSearch);
		gallery.Portrait = Child(go, "Portrait", typeof(RectTransform), typeof(Image)).GetComponent<Image>();
		gallery.Nameplate = Label(go, "Nameplate");
		gallery.redPlaque = new Texture2D(300, 400) { name = "RedPlaque" };
		gallery.goldPlaque = new Texture2D(300, 400) { name = "GoldPlaque" };
		return go;
	}
}
