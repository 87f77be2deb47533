// Stand-in for the Unity engine: the engine's own loop. This class is the stand-in's own and not a Unity API:
// it keeps the live objects, runs the messages, coroutines, Invokes and scene loads frame by frame, and is
// how a host program or a test steps frames, registers scenes and prefabs, and gives input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Invocation
		{
			public readonly string methodName; public readonly float time;
			public Invocation(string methodName, float time) { this.methodName = methodName; this.time = time; }
		}
		class Scene { public int index; public string name; public Action build; }

		static List<GameObject> live = new List<GameObject>();
		static List<MonoBehaviour> pendingAwake;
		static List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		static readonly List<Scene> scenes = new List<Scene>();
		static readonly Dictionary<string, Func<GameObject>> prefabBuilders = new Dictionary<string, Func<GameObject>>(StringComparer.OrdinalIgnoreCase);
		static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>(StringComparer.OrdinalIgnoreCase);
		static Scene pendingScene;
		static List<AsyncOperation> pendingOperations = new List<AsyncOperation>();
		static int assetDepth;

		internal static int ActiveSceneIndex;
		internal static string ActiveSceneName = "";
		internal static bool BuildingAsset { get { return assetDepth > 0; } }

		/// <summary>Lines the game logged (Debug.Log and the engine's own notes), in order.</summary>
		public static readonly List<string> Log = new List<string>();
		/// <summary>Called with each logged line as it is logged (the host prints them).</summary>
		public static Action<string> LogSink;
		/// <summary>Set by Application.Quit: the host's loop stops.</summary>
		public static bool QuitRequested { get; internal set; }
		/// <summary>Addresses the game asked Application.OpenURL to open.</summary>
		public static readonly List<string> OpenedUrls = new List<string>();
		/// <summary>Films the game asked Handheld.PlayFullScreenMovie to play.</summary>
		public static readonly List<string> PlayedMovies = new List<string>();
		/// <summary>Folders searched before the Resources folder next to the game assembly.</summary>
		public static readonly List<string> ResourceFolders = new List<string>();

		/// <summary>The folder for Application.persistentDataPath (PlayerPrefs' file and the saves).</summary>
		public static string PersistentDataPath { get { return Application.persistentDataPath; } set { Application.persistentDataPath = value; PlayerPrefs.Reset(); } }
		/// <summary>The language Application.systemLanguage reports.</summary>
		public static SystemLanguage SystemLanguage { get { return Application.systemLanguage; } set { Application.systemLanguage = value; } }

		/// <summary>Back to a fresh start: no objects, no time, no input, PlayerPrefs read again from persistentDataPath.</summary>
		public static void Reset()
		{
			foreach (GameObject go in live)
			{
				go.destroyed = true;
				go.components.ForEach(c => c.destroyed = true);
			}
			live = new List<GameObject>();
			pendingAwake = null;
			destroyQueue = new List<KeyValuePair<Object, float>>();
			scenes.Clear(); prefabBuilders.Clear(); prefabs = new Dictionary<string, GameObject>(StringComparer.OrdinalIgnoreCase);
			pendingScene = null; pendingOperations = new List<AsyncOperation>();
			assetDepth = 0; ActiveSceneIndex = 0; ActiveSceneName = "";
			Log.Clear(); OpenedUrls.Clear(); PlayedMovies.Clear(); ResourceFolders.Clear();
			QuitRequested = false;
			Time.Reset(); Input.Reset(); PlayerPrefs.Reset(); Resources.Reset(); Application.Reset(); Screen.Reset();
			StateReset?.Invoke();
		}
		internal static event Action StateReset;

		internal static void Write(string line)
		{
			Log.Add(line);
			LogSink?.Invoke(line);
		}

		// ---- scenes and prefabs ----

		public static void RegisterScene(int buildIndex, string name, Action build)
		{
			scenes.RemoveAll(s => s.index == buildIndex);
			scenes.Add(new Scene { index = buildIndex, name = name, build = build });
		}
		internal static int SceneCount { get { return scenes.Count == 0 ? 0 : scenes.Max(s => s.index) + 1; } }
		internal static void RequestLoad(int index, string name)
		{
			Scene s = scenes.FirstOrDefault(x => name != null ? x.name == name : x.index == index);
			// In this stub, a build index with no registered scene loads as an empty scene named
			// after its index. Unity logs an error and loads nothing for an index that is not in
			// the build settings.
			if (s == null && name == null) s = new Scene { index = index, name = "Level " + index };
			if (s == null) { Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings"); return; }
			pendingScene = s;
		}
		internal static AsyncOperation RequestLoadAsync(int index, string name)
		{
			RequestLoad(index, name);
			var op = new AsyncOperation();
			pendingOperations.Add(op);
			return op;
		}

		/// <summary>Loads a scene at once, as the engine does when it starts (build index 0).</summary>
		public static void LoadFirstScene(int buildIndex) { RequestLoad(buildIndex, null); DoSceneLoad(); }

		/// <summary>Registers a prefab: Resources.Load of this path gives an object built by this method.</summary>
		public static void RegisterPrefab(string path, Func<GameObject> build) { prefabBuilders[path] = build; prefabs.Remove(path); }
		/// <summary>A listener as a scene file sets it: a method taking no parameter on an event that passes one (a toggle's or field's change).</summary>
		public static void AddVoidListener<T0>(Events.UnityEvent<T0> e, Events.UnityAction call) { e.calls.Add(call); }
		internal static GameObject Prefab(string path)
		{
			if (prefabs.TryGetValue(path, out GameObject go) && go) return go;
			if (!prefabBuilders.TryGetValue(path, out Func<GameObject> build)) return null;
			return prefabs[path] = BuildAsset(build);
		}
		/// <summary>Builds an asset (a prefab): its objects are not in the scene and get no messages until instantiated.</summary>
		public static GameObject BuildAsset(Func<GameObject> build)
		{
			assetDepth++;
			try { return build(); } finally { assetDepth--; }
		}

		static void DoSceneLoad()
		{
			Scene s = pendingScene; pendingScene = null;
			foreach (GameObject go in live.ToArray())
				if (!go.destroyed && go.transform.parent == null && !go.keepOnLoad) DestroyNow(go);
			destroyQueue.RemoveAll(d => !d.Key);
			ActiveSceneIndex = s.index; ActiveSceneName = s.name;
			Time.LevelLoaded();
			Write("Scene loaded: " + s.index + " " + s.name + (s.build == null ? " (no scene data here: empty)" : ""));
			if (s.build != null) BuildDeferred(s.build);
			foreach (MonoBehaviour mb in Behaviours().ToArray())
				if (mb.gameObject.activeInHierarchy) Messages.Call(mb, "OnLevelWasLoaded", s.index);
			// Async operations finish in this same scene load, at the end of the Step that
			// requested them, or of the next Step when requested between frames. In Unity an
			// asynchronous load completes over later frames.
			foreach (AsyncOperation op in pendingOperations) op.Complete();
			pendingOperations.Clear();
		}

		/// <summary>Runs a method that builds objects, then wakes them (Awake, OnEnable) as a loaded scene's objects wake.</summary>
		static void BuildDeferred(Action build)
		{
			List<MonoBehaviour> outer = pendingAwake;
			pendingAwake = new List<MonoBehaviour>();
			try { build(); }
			finally
			{
				List<MonoBehaviour> woken = pendingAwake;
				pendingAwake = outer;
				Wake(woken);
			}
		}
		static void Wake(List<MonoBehaviour> list)
		{
			foreach (MonoBehaviour mb in list)
				if (!mb.destroyed && !mb.awoken && mb.gameObject.activeInHierarchy) WakeOne(mb);
		}
		static void WakeOne(MonoBehaviour mb)
		{
			mb.awoken = true;
			Messages.Call(mb, "Awake", null);
			if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Messages.Call(mb, "OnEnable", null);
		}

		// ---- objects ----

		internal static void Register(GameObject go) { if (!go.isAsset) live.Add(go); }
		internal static IEnumerable<GameObject> LiveObjects() { return live.Where(g => !g.destroyed).ToArray(); }
		static IEnumerable<MonoBehaviour> Behaviours() { return LiveObjects().SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(m => !m.destroyed); }
		internal static bool Awakened(MonoBehaviour mb) { return mb.awoken; }
		internal static bool TypeNamed(Type t, string name) { for (; t != null; t = t.BaseType) if (t.Name == name) return true; return false; }

		internal static void ComponentAdded(Component c)
		{
			if (!(c is MonoBehaviour mb) || c.gameObject.isAsset) return;
			if (pendingAwake != null) pendingAwake.Add(mb);
			else if (c.gameObject.activeInHierarchy) WakeOne(mb);
		}

		internal static void ActiveChanged(GameObject go, bool wasLive)
		{
			bool nowLive = go.activeInHierarchy;
			if (nowLive == wasLive || go.isAsset) return;
			var all = go.GetComponentsInChildren<MonoBehaviour>(true).Where(m => m.gameObject.activeInHierarchy == nowLive).ToList();
			if (nowLive)
			{
				if (pendingAwake != null) { pendingAwake.AddRange(all); return; }
				foreach (MonoBehaviour mb in all)
				{
					if (!mb.awoken) WakeOne(mb);
					else if (mb.enabled) Messages.Call(mb, "OnEnable", null);
				}
			}
			else
				foreach (MonoBehaviour mb in all)
				{
					mb.coroutines.ForEach(c => c.finished = true);
					if (mb.awoken && mb.enabled) Messages.Call(mb, "OnDisable", null);
				}
		}

		internal static void QueueDestroy(Object obj, float delay) { destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + delay)); }

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform) DestroyNow(child.gameObject);
				bool wasLive = go.activeInHierarchy;
				foreach (Component c in go.components.ToArray()) DestroyComponent(c, wasLive);
				go.destroyed = true;
				if (go.transform.parentTransform != null) go.transform.parentTransform.children.Remove(go.transform);
				live.Remove(go);
			}
			else if (obj is Transform) Debug.LogError("Destroying the transform component is not allowed");
			else if (obj is Component comp)
			{
				DestroyComponent(comp, comp.gameObject.activeInHierarchy);
				comp.gameObject.components.Remove(comp);
			}
			else obj.destroyed = true;
		}
		static void DestroyComponent(Component c, bool wasLive)
		{
			if (c is MonoBehaviour mb)
			{
				mb.coroutines.ForEach(r => r.finished = true);
				mb.invokes.Clear();
				if (mb.awoken && wasLive && mb.enabled) Messages.Call(mb, "OnDisable", null);
				if (mb.awoken) Messages.Call(mb, "OnDestroy", null);
			}
			c.destroyed = true;
		}

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation, Transform parent)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			// Anything that is neither a GameObject nor a Component is returned as it is, not
			// copied. Unity's Instantiate copies any Object, such as a material or a
			// ScriptableObject.
			if (source == null) return original;
			var map = new Dictionary<Object, Object>();
			GameObject copy = null;
			List<MonoBehaviour> outer = pendingAwake;
			pendingAwake = new List<MonoBehaviour>();
			try
			{
				copy = CloneTree(source, map);
				foreach (var pair in map)
					if (pair.Value is Component c) c.Remap(map);
				copy.name = source.name + "(Clone)";
				Transform t = copy.transform;
				if (parent != null) t.SetParent(parent, position.HasValue);
				if (position.HasValue) t.position = position.Value;
				if (rotation.HasValue) t.rotation = rotation.Value;
			}
			finally
			{
				List<MonoBehaviour> woken = pendingAwake;
				pendingAwake = outer;
				if (outer != null) outer.AddRange(woken); else Wake(woken);
			}
			return map[original];
		}
		static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
		{
			var go = new GameObject(source.name);
			go.tag = source.tag; go.layer = source.layer;
			go.SetActive(source.activeSelf);
			map[source] = go;
			Transform t = go.transform, st = source.transform;
			if (st.GetType() != t.GetType()) { t = (Transform)st.CloneFor(go); go.components[0] = t; }
			t.localPosition = st.localPosition; t.localRotation = st.localRotation; t.localScale = st.localScale;
			map[st] = t;
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component cc = c.CloneFor(go);
				go.components.Add(cc);
				map[c] = cc;
				ComponentAdded(cc);
			}
			foreach (Transform child in st)
			{
				GameObject cc = CloneTree(child.gameObject, map);
				cc.transform.SetParent(t, false);
			}
			return go;
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var co = new Coroutine(owner, routine);
			if (!owner.gameObject.activeInHierarchy) { Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!"); co.finished = true; return co; }
			owner.coroutines.Add(co);
			co.Advance();
			return co;
		}

		// ---- the frame ----

		/// <summary>Runs one frame.</summary>
		public static void Step()
		{
			Time.BeginFrame();
			Input.BeginFrame();
			foreach (MonoBehaviour mb in Behaviours().ToArray())
				if (!mb.started && mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy && !mb.destroyed)
				{
					mb.started = true;
					Messages.Call(mb, "Start", null);
				}
			int fixedSteps = Time.FixedSteps();
			for (int i = 0; i < fixedSteps; i++) Broadcast("FixedUpdate");
			Broadcast("Update");
			RunInvokes();
			RunCoroutines(false);
			Broadcast("LateUpdate");
			RunCoroutines(true);
			foreach (var d in destroyQueue.ToArray())
				if (d.Value <= Time.time) { destroyQueue.Remove(d); if (d.Key) DestroyNow(d.Key); }
			if (pendingScene != null) DoSceneLoad();
			Input.EndFrame();
		}
		/// <summary>Runs frames for this many seconds of unscaled time.</summary>
		public static void RunSeconds(float seconds)
		{
			int frames = Mathf.CeilToInt(seconds / Time.FrameStep);
			for (int i = 0; i < frames && !QuitRequested; i++) Step();
		}
		public static void RunFrames(int frames) { for (int i = 0; i < frames && !QuitRequested; i++) Step(); }

		// ---- input given by the host ----

		public static void PressMouse(int button, Vector2 at) { Input.Press(button, at); }
		public static void ReleaseMouse(int button) { Input.Release(button); }
		public static void PressKey(KeyCode key) { Input.KeyDown(key); }
		public static void ReleaseKey(KeyCode key) { Input.KeyUp(key); }
		public static void BeginTouch(Vector2 at) { Input.TouchBegin(at); }
		public static void EndTouch() { Input.TouchEnd(); }
		/// <summary>Moves the mouse, and the finger that is down if there is one, to a screen point.</summary>
		public static void MovePointer(Vector2 at) { Input.Move(at); }
		/// <summary>A press in one frame and its release in the next (button 0 left, 1 right).</summary>
		public static void Click(Vector2 at, int button = 0) { PressMouse(button, at); Step(); ReleaseMouse(button); Step(); }
		public static void Key(KeyCode key) { PressKey(key); Step(); ReleaseKey(key); Step(); }

		internal static void SendToAll(string message)
		{
			foreach (MonoBehaviour mb in Behaviours().ToArray())
				if (mb.awoken && !mb.destroyed) Messages.Call(mb, message, null);
		}

		static void Broadcast(string message)
		{
			foreach (MonoBehaviour mb in Behaviours().ToArray())
				if (mb.started && mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Messages.Call(mb, message, null);
		}
		static void RunInvokes()
		{
			foreach (MonoBehaviour mb in Behaviours().ToArray())
				foreach (Invocation inv in mb.invokes.ToArray())
				{
					if (mb.destroyed || !mb.invokes.Contains(inv) || inv.time > Time.time) continue;
					mb.invokes.Remove(inv);
					Messages.Invoke(mb, inv.methodName, null);
				}
		}
		static void RunCoroutines(bool endOfFrame)
		{
			foreach (MonoBehaviour mb in Behaviours().ToArray())
			{
				foreach (Coroutine co in mb.coroutines.ToArray())
					if (!co.finished && co.Ready(endOfFrame)) co.Advance();
				mb.coroutines.RemoveAll(c => c.finished);
			}
		}
	}

	internal static class Messages
	{
		static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();
		const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static MethodInfo Find(Type type, string name)
		{
			if (cache.TryGetValue((type, name), out MethodInfo m)) return m;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				m = t.GetMethods(All).Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
				if (m != null) break;
			}
			return cache[(type, name)] = m;
		}

		/// <summary>Calls a message on a behaviour if it has one; true when it had.</summary>
		internal static bool Call(MonoBehaviour mb, string name, object arg)
		{
			MethodInfo m = Find(mb.GetType(), name);
			if (m == null) return false;
			Run(mb, m, arg);
			return true;
		}
		internal static object Invoke(MonoBehaviour mb, string name, object arg)
		{
			MethodInfo m = Find(mb.GetType(), name);
			if (m == null) { Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + name + " couldn't be called."); return null; }
			return Run(mb, m, arg);
		}
		static object Run(MonoBehaviour mb, MethodInfo m, object arg)
		{
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
			object result;
			try { result = m.Invoke(mb, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
			if (result is IEnumerator routine && m.Name != "StartCoroutine" && (m.Name == "Start" || m.Name == "OnLevelWasLoaded" || m.Name == "Awake"))
				Engine.StartCoroutine(mb, routine);
			return result;
		}
	}
}
