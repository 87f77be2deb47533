using System;
using System.Linq;
using UnityEngine;

// Builds the objects a room's scene would hold (shared/ROOM.md), with the persistent objects of
// scene 0 from the host's builder, and loads it as the engine loads a scene.
public static class Room
{
	// Scene 0 with the objects the game keeps from it, then the room's scene under its build index
	// (the host's other scenes, such as the loading scene 40, registered as the start does).
	public static void Load(int level, Action build)
	{
		Scenes.Register();
		Engine.RegisterScene(0, Scenes.LoadingScene, Scenes.PersistentObjects);
		Engine.LoadFirstScene(0);
		Engine.Step();
		Engine.RegisterScene(level, "Room " + level, build);
		UnityEngine.SceneManagement.SceneManager.LoadScene(level);
		Engine.RunSeconds(0.5f);
	}

	public static GameObject Camera(params Type[] more)
	{
		GameObject go = new GameObject("Main Camera", typeof(Camera), typeof(AudioListener), typeof(MoveObject));
		foreach (Type t in more) go.AddComponent(t);
		go.tag = "MainCamera";
		Camera camera = go.GetComponent<Camera>();
		camera.orthographic = true;
		camera.orthographicSize = 5f;
		return go;
	}

	// The background: the floor's collider covering the view at z 22, and the room's script.
	public static T Background<T>(Vector3 nellyStart) where T : BackgroundClassInteractive
	{
		GameObject go = new GameObject("Background", typeof(SpriteRenderer), typeof(BoxCollider), typeof(CameraController), typeof(AudioSource), typeof(T));
		go.tag = "BackgroundTag";
		go.transform.position = new Vector3(0, 0, 22f);
		go.GetComponent<BoxCollider>().size = new Vector3(20f, 10f, 0.1f);
		go.GetComponent<SpriteRenderer>().sprite = Sprite.Create(new Texture2D(2000, 1000), new Rect(0, 0, 2000, 1000), new Vector2(0.5f, 0.5f));
		T room = go.GetComponent<T>();
		room.NellyPrefab = Nelly();
		room.ShowNelly = true;
		room.NellysStartPosition = nellyStart;
		room.CameraControllerInUse = 0;
		return room;
	}

	// The protagonist's prefab, which the room instantiates and names "Nelly".
	public static GameObject Nelly()
	{
		return Engine.BuildAsset(() =>
		{
			GameObject go = new GameObject("NellyPrefab", typeof(SpriteRenderer), typeof(Animator), typeof(MoveObject), typeof(AnimationPicker), typeof(TheNellyScript));
			go.tag = "NellyTag";
			go.GetComponent<SpriteRenderer>().sprite = Sprite.Create(new Texture2D(100, 200), new Rect(0, 0, 100, 200), new Vector2(0.5f, 0f));
			Animator animator = go.GetComponent<Animator>();
			animator.AddParameter("Direction", AnimatorControllerParameterType.Int);
			animator.AddParameter("State", AnimatorControllerParameterType.Int);
			return go;
		});
	}

	// A walkable area: its renderer's bounds are the floor Nelly can stand on.
	public static GameObject Walkway(string name, Vector3 center, Vector2 size)
	{
		GameObject go = new GameObject(name, typeof(SpriteRenderer), typeof(Walkways));
		go.tag = "WalkwayTag";
		go.transform.position = center;
		go.GetComponent<SpriteRenderer>().sprite = Sprite.Create(new Texture2D((int)(size.x * 100), (int)(size.y * 100)), new Rect(0, 0, size.x * 100, size.y * 100), new Vector2(0.5f, 0.5f));
		return go;
	}

	// A hotspot: a uniquely named object with a collider in front of the background and its script.
	public static T Hotspot<T>(string name, Vector3 center, Vector2 size, int localizedNameNo = 0) where T : ObjectInteractive
	{
		GameObject go = new GameObject(name, typeof(BoxCollider), typeof(SpriteRenderer), typeof(MoveObject), typeof(T));
		go.tag = "InteractiveObjectTag";
		go.transform.position = center;
		go.GetComponent<BoxCollider>().size = new Vector3(size.x, size.y, 0.1f);
		T hotspot = go.GetComponent<T>();
		hotspot.LocalizedNameNo = localizedNameNo;
		return hotspot;
	}

	// A part of the room the code finds by name, shows, hides and moves.
	public static GameObject Part(string name, Vector3 at, params Type[] more)
	{
		GameObject go = new GameObject(name, more.Concat(new[] { typeof(SpriteRenderer), typeof(MoveObject) }).ToArray());
		go.transform.position = at;
		return go;
	}

	// An object the game animates by name: a renderer, and an animator with the picker's parameters.
	public static GameObject Animated(GameObject go)
	{
		if (!go.GetComponent<SpriteRenderer>()) go.AddComponent<SpriteRenderer>();
		Animator animator = go.AddComponent<Animator>();
		animator.AddParameter("Direction", AnimatorControllerParameterType.Int);
		animator.AddParameter("State", AnimatorControllerParameterType.Int);
		go.AddComponent<AnimationPicker>();
		return go;
	}

	// The cabin (3) with the bin, a crate and, if asked, the desk, loaded and settled.
	public static readonly Vector3 BinAt = new Vector3(2f, -1f, 21.5f), CrateAt = new Vector3(-2f, -1f, 21.5f), DeskAt = new Vector3(0f, 1.5f, 21.5f);

	public static void Cabin(bool desk)
	{
		Load(3, CabinScene(desk));
		Engine.RunSeconds(6f);
	}

	static Action CabinScene(bool desk)
	{
		return () =>
		{
			Camera(typeof(FunAnimator));
			Background<CabinBG>(new Vector3(-3f, -3f, 21.99f));
			Walkway("Floor", new Vector3(0f, -3.5f, 22f), new Vector2(10f, 3f));
			Hotspot<CabinBinScript>("Bin", BinAt, new Vector2(1f, 1f));
			Hotspot<ObjectInteractive>("Crate", CrateAt, new Vector2(1f, 1f));
			if (desk) Hotspot<CabinDeskScript>("Desk", DeskAt, new Vector2(1f, 1f));
		};
	}

	// The start as the build has it, with the cabin (without the desk) as scene 3, to the start menu.
	public static void StartMenu()
	{
		Scenes.Start();
		Engine.RegisterScene(3, "Room 3", CabinScene(false));
		Engine.RunSeconds(12f);
	}

	// From the start menu into the cabin, as the game changes level.
	public static void EnterCabin()
	{
		GameObject.Find("PersistentSettings").GetComponent<BackgroundEventsClass>().LoadLevelForApp(3);
		Engine.RunSeconds(10f);
	}

	// An inventory item's prefab (an engine asset under "InventoryItemPrefabs/<lowercase name>Prefab"):
	// its sprite is the icon, its script answers when the item is examined or used on another.
	public static void Item(string name, Type script = null)
	{
		Engine.RegisterPrefab("InventoryItemPrefabs/" + name.ToLower() + "Prefab", () =>
		{
			GameObject go = new GameObject(name + "Prefab", typeof(SpriteRenderer), script ?? typeof(GeneralInventoryScript));
			go.GetComponent<SpriteRenderer>().sprite = Sprite.Create(new Texture2D(80, 80), new Rect(0, 0, 80, 80), new Vector2(0.5f, 0.5f));
			return go;
		});
	}

	// The screen point where a world point on the camera's view shows.
	public static Vector2 Screen(Vector3 world)
	{
		return UnityEngine.Camera.main.WorldToScreenPoint(world);
	}

	// A tap at a world point: the finger down in one frame and up in the next, then a moment.
	public static void Tap(Vector3 world)
	{
		Engine.BeginTouch(Screen(world));
		Engine.Step();
		Engine.EndTouch();
		Engine.Step();
		Engine.RunSeconds(0.3f);
	}

	// A tap opens the picker over a hotspot; a tap on its right half examines, on its left half interacts.
	public static void Examine(Vector3 at) { Tap(at); Tap(at + new Vector3(0.5f, 0.3f, 0)); }
	public static void Interact(Vector3 at) { Tap(at); Tap(at + new Vector3(-0.5f, 0.3f, 0)); }

	// The text of the speech bubbles that show.
	public static string Bubble()
	{
		return string.Join(" | ", UnityEngine.Object.FindObjectsOfType<NCGUISpeakBox>().Select(b => b.content.text));
	}

	// The texts of the dialogue's choices that show (none while the list is hidden).
	public static string[] Choices()
	{
		NCGUIGenericUIList list = GameObject.Find("NCootalotGUI").GetComponent<NCGUI>().DialogChoices;
		if (!list.gameObject.activeInHierarchy) return new string[0];
		return UnityEngine.Object.FindObjectsOfType<NCGUIGenericUIListElement>().Where(e => e.parent == list).Select(e => e.GetComponent<UnityEngine.UI.Text>().text).Where(t => t != "").ToArray();
	}

	// Waits for the dialogue's choices, then clicks the one with this text as the event system does.
	public static void Choose(string text)
	{
		NCGUIGenericUIList list = GameObject.Find("NCootalotGUI").GetComponent<NCGUI>().DialogChoices;
		for (int frame = 0; frame < 1200 && !list.gameObject.activeInHierarchy; frame++) Engine.Step();
		Engine.RunSeconds(0.5f);
		NCGUIGenericUIListElement choice = UnityEngine.Object.FindObjectsOfType<NCGUIGenericUIListElement>().Single(e => e.parent == list && e.GetComponent<UnityEngine.UI.Text>().text == text);
		choice.OnPointerClick(new UnityEngine.EventSystems.PointerEventData(UnityEngine.EventSystems.EventSystem.current) { button = UnityEngine.EventSystems.PointerEventData.InputButton.Left });
	}
}
