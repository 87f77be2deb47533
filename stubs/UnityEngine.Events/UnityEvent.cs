// Stand-in for the Unity engine: UnityEvent and UnityAction, which invoke their listeners in order (not Unity's code).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public enum UnityEventCallState { Off = 0, EditorAndRuntime = 1, RuntimeOnly = 2 }

	public abstract class UnityEventBase
	{
		internal List<Delegate> calls = new List<Delegate>();

		// Listeners set in a scene file are persistent; scenes here are built in code, so every listener is a runtime one.
		public int GetPersistentEventCount() { return 0; }
		public void SetPersistentListenerState(int index, UnityEventCallState state)
		{
			throw new ArgumentOutOfRangeException(nameof(index), "This event has no persistent listeners.");
		}

		// For a clone made by Instantiate: its own list, with listeners on objects of the cloned tree bound to their copies.
		internal T CopyFor<T>(T copy, Dictionary<Object, Object> map) where T : UnityEventBase
		{
			copy.calls = calls.Select(d => d.Target is Object o && map != null && map.TryGetValue(o, out Object c) ? Delegate.CreateDelegate(d.GetType(), c, d.Method) : d).ToList();
			return copy;
		}
		internal UnityEventBase Copy(Dictionary<Object, Object> map) { return CopyFor((UnityEventBase)MemberwiseClone(), map); }
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) { calls.Add(call); }
		public void Invoke() { foreach (UnityAction a in calls.Cast<UnityAction>().ToArray()) a(); }
	}

	[Serializable]
	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) { calls.Add(call); }
		// A listener without the parameter (set in a scene file as a method taking none) is called without it.
		public void Invoke(T0 arg0) { foreach (Delegate d in calls.ToArray()) if (d is UnityAction<T0> a) a(arg0); else ((UnityAction)d)(); }
	}
}
