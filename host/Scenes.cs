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
		Engine.RegisterScene(43, "HexEntry", HexEntry);
		Engine.RegisterPrefab("GUI/Overlays/Logos", () => Overlay("Logos"));
		Engine.RegisterPrefab("GUI/Overlays/PauseMenuOverlay", PauseMenuOverlay);
		Engine.RegisterPrefab("GUI/Overlays/CreditsOverlayFromVolcano", CreditsOverlayFromVolcano);
		Engine.RegisterPrefab("GUI/Overlays/CreditsOverlay", CreditsOverlay);
		Engine.RegisterPrefab("GUI/Overlays/ExtrasMenuOverlay", ExtrasMenuOverlay);
		TutorialOverlays();
		Engine.RegisterPrefab("GUI/Overlays/Closeup Locket New", () => GuiOverlay("Closeup Locket New"));
		Engine.RegisterPrefab("GUI/Overlays/CloseUp Log Book", LogBook);
		Engine.RegisterPrefab("GUI/Overlays/FilePanelOverlay", FilePanelOverlay);
		Engine.RegisterPrefab("InterimCamera", () => new GameObject("InterimCamera", typeof(Camera)));
		Engine.RegisterPrefab("GUI/Overlays/SettingsMenuOverlay", SettingsMenuOverlay);
		Engine.RegisterPrefab("GUI/Overlays/RoguesGalleryOverlay", RoguesGalleryOverlay);
		Engine.RegisterPrefab("VignetteSpriteMobile", () => new GameObject("VignetteSpriteMobile", typeof(SpriteRenderer)));
	}

	// The logbook close-up: its page animator and the buttons that turn to and read each page.
	static GameObject LogBook()
	{
		GameObject book = GuiOverlay("CloseUp Log Book", typeof(Animator), typeof(DockingBoardLogBookControllerScript));
		book.GetComponent<Animator>().AddParameter("tPageZeroToTwo", AnimatorControllerParameterType.Trigger);
		book.GetComponent<Animator>().AddParameter("tPageZeroToThree", AnimatorControllerParameterType.Trigger);
		DockingBoardLogBookControllerScript pages = book.GetComponent<DockingBoardLogBookControllerScript>();
		foreach (UnityAction action in new UnityAction[] { pages.GotoOne, pages.GotoTwo, pages.GotoThree, pages.InspectOne, pages.InspectTwo, pages.InspectThree })
			Child(book, action.Method.Name, typeof(RectTransform), typeof(Button)).GetComponent<Button>().onClick.AddListener(action);
		return book;
	}

	// The tutorial popups ("TutorialPopup<name>"), the map and the meanwhile popup: overlays NCGUI shows.
	static void TutorialOverlays()
	{
		foreach (string name in new[] { "Clue", "InvTut", "Combine", "Map", "Rubicund", "RightClickReminder", "SebastianHelp", "SebastianTalk",
			"RememberSebastianHelp", "ClickBloodbeard", "ClickMop" })
			Engine.RegisterPrefab("GUI/Overlays/TutorialPopup" + name, () => TutorialPopup("TutorialPopup" + name));
		Engine.RegisterPrefab("GUI/Overlays/MapOverlay", () => GuiOverlay("MapOverlay"));
		Engine.RegisterPrefab("GUI/Overlays/MeanwhileOverlay", () =>
		{
			GameObject popup = GuiOverlay("MeanwhileOverlay", typeof(MeanwhilePopup));
			Child(popup, "BgTrans", typeof(RectTransform), typeof(Image));
			Child(popup, "HintText", typeof(RectTransform), typeof(Text));
			return popup;
		});
	}

	// An overlay NCGUI shows: its NCGUIOverlay and the components given.
	public static GameObject GuiOverlay(string name, params Type[] more)
	{
		GameObject go = Overlay(name);
		go.AddComponent<NCGUIOverlay>();
		foreach (Type t in more) go.AddComponent(t);
		return go;
	}

	// A tutorial popup: the dimmed background, the hint text and the button that closes it.
	static GameObject TutorialPopup(string name)
	{
		GameObject popup = GuiOverlay(name, typeof(TutorialPopup));
		Child(popup, "BgTrans", typeof(RectTransform), typeof(Image));
		Child(popup, "HintText", typeof(RectTransform), typeof(Text));
		GameObject close = Child(popup, "FreeToScene", typeof(RectTransform), typeof(Button));
		close.GetComponent<Button>().onClick.AddListener(popup.GetComponent<TutorialPopup>().ClosePopup);
		return popup;
	}

	// The logo scene: the preloader, with the serial screen it shows where a serial is asked for
	// (hidden until then).
	static void HexEntry()
	{
		PreloaderScript preloader = new GameObject("Preloader").AddComponent<PreloaderScript>();
		preloader.serialEntry = SerialEntry();
		Splash(preloader);
	}

	// The downloaded splash (hidden until it is ready): its image is a button to the store, and
	// a close button goes on to the game.
	static void Splash(PreloaderScript preloader)
	{
		preloader.SplashStuff = new GameObject("SplashStuff", typeof(RectTransform));
		preloader.SplashStuff.SetActive(false);
		preloader.SplashButton = Child(preloader.SplashStuff, "SplashButton", typeof(RectTransform), typeof(Image), typeof(Button));
		preloader.SplashButton.GetComponent<Button>().onClick.AddListener(preloader.LoadSplash);
		Child(preloader.SplashStuff, "SplashClose", typeof(RectTransform), typeof(Button)).GetComponent<Button>().onClick.AddListener(preloader.DismissSplash);
	}

	// The serial screen: three fields of eight characters (hex digits and dashes) and Continue.
	static GameObject SerialEntry()
	{
		GameObject screen = new GameObject("SerialEntry", typeof(RectTransform));
		screen.SetActive(false);
		HexCodeEntry entry = screen.AddComponent<HexCodeEntry>();
		entry.EntryElements = new HexCodeEntry.HexCodeEntryInput[3];
		for (int i = 0; i < entry.EntryElements.Length; i++)
			entry.EntryElements[i] = new HexCodeEntry.HexCodeEntryInput { Entry = Child(screen, "SerialField" + i, typeof(RectTransform), typeof(InputField)).GetComponent<InputField>(), chars = 8, RequireHex = true };
		entry.ContinuePress = Child(screen, "Continue", typeof(RectTransform), typeof(Text), typeof(Button)).GetComponent<Button>();
		return screen;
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
		PromoAndNews();
	}

	// On the start menu: the promo banner (its image a button to the store; a placeholder and a
	// loading sign) and the news star.
	static void PromoAndNews()
	{
		GameObject banner = new GameObject("PromoBanner", typeof(RectTransform), typeof(Image), typeof(Button));
		PromoBanner promo = banner.AddComponent<PromoBanner>();
		promo.TargetImage = banner.GetComponent<Image>();
		banner.GetComponent<Button>().onClick.AddListener(promo.BannerClicked);
		promo.LoadingObject = Child(banner, "BannerLoading", typeof(RectTransform), typeof(Image));
		promo.PlaceHolderAndroid = Child(banner, "BannerPlaceholder", typeof(RectTransform), typeof(Image));
		promo.PlaceHolderDEAndroid = Child(banner, "BannerPlaceholderDE", typeof(RectTransform), typeof(Image));
		promo.PlaceHolderAndroid.SetActive(false);
		promo.PlaceHolderDEAndroid.SetActive(false);
		new GameObject("NewsStar", typeof(SpriteRenderer), typeof(MoveObject), typeof(FunAnimator), typeof(NewsStarScript));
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
		HintMarks(go.GetComponent<Gui>());
		PersistentScript persistent = go.GetComponent<PersistentScript>();
		persistent.UnitsPerSecond = 3f;
		persistent.Mastermixer = new AudioMixer("Mastermixer", "Unpaused", "Paused", "LevelChange");
		persistent.unpaused = persistent.Mastermixer.FindSnapshot("Unpaused");
		persistent.paused = persistent.Mastermixer.FindSnapshot("Paused");
		persistent.levelChange = persistent.Mastermixer.FindSnapshot("LevelChange");
		return go;
	}

	// The hint marks' prefabs: the X Gui puts on each hotspot and the arrow on each exit.
	static void HintMarks(Gui gui)
	{
		gui.TheX = Engine.BuildAsset(() => new GameObject("TheX", typeof(SpriteRenderer), typeof(MoveObject)));
		gui.TheArrowAsHint = Engine.BuildAsset(() => new GameObject("TheArrowAsHint", typeof(SpriteRenderer), typeof(MoveObject)));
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
		gui.inventoryPanel = InventoryPanel(root, gui);
		gui.inventoryPicker = InventoryPicker(root, gui);
		gui.concealables = new GameObject[0];
		// Every other part NCGUI binds: an object of that name with the component the field holds.
		foreach (FieldInfo field in typeof(NCGUI).GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (field.GetValue(gui) != null) continue;
			if (field.FieldType == typeof(GameObject)) field.SetValue(gui, Child(root, field.Name, typeof(RectTransform), typeof(Image)));
			else if (typeof(Component).IsAssignableFrom(field.FieldType))
				field.SetValue(gui, Child(root, field.Name, typeof(RectTransform), field.FieldType == typeof(Transform) ? typeof(RectTransform) : field.FieldType).GetComponent(field.FieldType));
		}
		HintAndMapButtons(gui);
		return root;
	}

	// The hint button and the map button: each click tells NCGUI, which Gui reads in its Update.
	// The map button is hidden until the game shows it.
	static void HintAndMapButtons(NCGUI gui)
	{
		gui.hintButton.onClick.AddListener(gui.HintClicked);
		gui.MapButton.AddComponent<Button>().onClick.AddListener(gui.MapClicked);
		gui.MapButton.SetActive(false);
	}

	// The inventory's pull-tab drawer: a tap on it pulls it out, and pulled out it has the list shown.
	static NCGUIPullTabPanel InventoryPanel(GameObject root, NCGUI gui)
	{
		NCGUIPullTabPanel panel = Child(root, "InventoryPanel", typeof(RectTransform), typeof(NCGUIPullTabPanel)).GetComponent<NCGUIPullTabPanel>();
		panel.MovementRange = new Vector2(0f, 200f);
		panel.onClick = new UnityEvent();
		panel.onClick.AddListener(panel.ShowInventory);
		panel.onUnseat = new UnityEvent();
		panel.onUnseat.AddListener(gui.RebuildInventory);
		panel.onSeat = new UnityEvent();
		return panel;
	}

	// The picker over a tapped inventory item (touch builds): its hand uses the item, its eye examines it.
	static GameObject InventoryPicker(GameObject root, NCGUI gui)
	{
		GameObject picker = Child(root, "InventoryPicker", typeof(RectTransform), typeof(RawImage));
		Child(picker, "InventoryPickerHand", typeof(RectTransform), typeof(Image), typeof(Button)).GetComponent<Button>().onClick.AddListener(gui.InvPickerHand);
		Child(picker, "InventoryPickerSpy", typeof(RectTransform), typeof(Image), typeof(Button)).GetComponent<Button>().onClick.AddListener(gui.InvPickerSpy);
		return picker;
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
		// StartGame first shows the warning (touch builds, a game in progress), then primes the new game.
		MenuButton(buttons, "StartGame", menu.ShowNewGameWarning).onClick.AddListener(menu.PrimeNewGame);
		MenuButton(buttons, "Continue", menu.PrimeContinueGame);
		MenuButton(buttons, "Load", menu.PrimeLoadGame);
		MenuButton(buttons, "Settings", menu.PrimeSettings);
		MenuButton(buttons, "Extras", menu.PrimeExtras);
		MenuButton(buttons, "Quit", menu.PrimeQuit);
		menu.NgWarning = NewGameWarning();
	}

	// The warning a new game shows over a game in progress (touch builds): hidden until then.
	static GameObject NewGameWarning()
	{
		GameObject warning = new GameObject("NewGameWarning", typeof(RectTransform), typeof(OverwriteWarningNewGame));
		OverwriteWarningNewGame buttons = warning.GetComponent<OverwriteWarningNewGame>();
		MenuButton(warning, "WarningNewGame", buttons.NewGame);
		MenuButton(warning, "WarningNoNewGame", buttons.NoNewGame);
		warning.SetActive(false);
		return warning;
	}

	static Button MenuButton(GameObject list, string name, UnityAction action)
	{
		GameObject go = Child(list, name, typeof(RectTransform), typeof(Text), typeof(Button));
		go.GetComponent<Text>().text = name;
		go.GetComponent<Button>().onClick.AddListener(action);
		return go.GetComponent<Button>();
	}

	// The credits: the scrolling list, the close button that shows the back button for a while,
	// and the back button.
	static GameObject Credits(string name, bool endOfGame)
	{
		GameObject go = Overlay(name);
		go.AddComponent<NCGUIOverlay>().NoBackButton = endOfGame;
		CreditsController credits = go.AddComponent<CreditsController>();
		NCGUIConstantScroll scroll = Child(go, "Credits", typeof(RectTransform), typeof(Text), typeof(NCGUIConstantScroll)).GetComponent<NCGUIConstantScroll>();
		scroll.PixelsPerSecond = new Vector3(0, 60, 0);
		scroll.StopWhenYAboveHalfScreen = endOfGame;
		MenuButton(go, "Closer", credits.ClickedCloser);
		return go;
	}

	// The credits at the end of the game: the back button goes on to the volcano.
	static GameObject CreditsOverlayFromVolcano()
	{
		GameObject go = Credits("CreditsOverlayFromVolcano", true);
		MenuButton(go, "backButton", go.GetComponent<CreditsController>().GotoVolcano);
		return go;
	}

	// The credits from the extras menu: the back button goes back to the menu.
	static GameObject CreditsOverlay()
	{
		GameObject go = Credits("CreditsOverlay", false);
		MenuButton(go, "backButton", go.GetComponent<NCGUIOverlay>().TryPopOverlay);
		return go;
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
		Button(go, "Settings", () => overlay.TryPushOverlay("SettingsMenuOverlay"));
		Button(go, "Resume", overlay.CloseOverlay);
		Button(go, "QuitToStartMenu", overlay.QuitGame);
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
		// Listeners with an argument: the overlay reads only its name, the prefab's and its clone's.
		Button(go, "ExtrasCredits", () => overlay.TryPushOverlay("CreditsOverlay"));
		Button(go, "RoguesGallery", () => overlay.TryPushOverlay("RoguesGalleryOverlay"));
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
