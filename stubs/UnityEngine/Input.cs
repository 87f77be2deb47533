// Stand-in for the Unity engine: Input, answered from what the host pressed through Engine (not Unity's code).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum KeyCode { None = 0, Return = 13, Escape = 27, Space = 32, M = 109, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, RightControl = 305, LeftControl = 306 }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static readonly bool[] buttonHeld = new bool[3], buttonDown = new bool[3], buttonUp = new bool[3];
		static readonly HashSet<string> buttonsUp = new HashSet<string>();
		static readonly List<System.Action> queued = new List<System.Action>();
		static List<Touch> touches = new List<Touch>();

		public static Vector3 mousePosition { get; internal set; }
		public static bool touchSupported { get { return true; } }
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return buttonDown[button]; }
		internal static bool MouseUp(int button) { return buttonUp[button]; }
		public static bool GetButtonUp(string buttonName) { return buttonsUp.Contains(buttonName); }

		internal static void Reset()
		{
			held.Clear(); down.Clear(); up.Clear(); buttonsUp.Clear(); queued.Clear(); touches = new List<Touch>();
			for (int i = 0; i < 3; i++) buttonHeld[i] = buttonDown[i] = buttonUp[i] = false;
			mousePosition = Vector3.zero;
		}
		internal static void Queue(System.Action change) { queued.Add(change); }
		internal static void BeginFrame()
		{
			foreach (System.Action change in queued.ToArray()) change();
			queued.Clear();
		}
		internal static void EndFrame()
		{
			down.Clear(); up.Clear(); buttonsUp.Clear();
			for (int i = 0; i < 3; i++) buttonDown[i] = buttonUp[i] = false;
			touches = touches.Where(t => t.phase != TouchPhase.Ended).Select(t => { t.phase = TouchPhase.Stationary; return t; }).ToList();
		}

		internal static void Press(int button, Vector2 at) { Queue(() => { mousePosition = at; buttonHeld[button] = buttonDown[button] = true; }); }
		internal static void Release(int button) { Queue(() => { buttonHeld[button] = false; buttonUp[button] = true; }); }
		internal static void KeyDown(KeyCode key) { Queue(() => { held.Add(key); down.Add(key); }); }
		internal static void KeyUp(KeyCode key) { Queue(() => { held.Remove(key); up.Add(key); if (key == KeyCode.Return) buttonsUp.Add("Submit"); }); }
		internal static void TouchBegin(Vector2 at) { Queue(() => { mousePosition = at; touches.Add(new Touch { fingerId = 0, position = at, phase = TouchPhase.Began }); }); }
		internal static void TouchMove(Vector2 at) { Queue(() => { mousePosition = at; touches = touches.Select(t => { t.position = at; t.phase = TouchPhase.Moved; return t; }).ToList(); }); }
		internal static void TouchEnd() { Queue(() => { touches = touches.Select(t => { t.phase = TouchPhase.Ended; return t; }).ToList(); }); }
	}
}
