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
}
