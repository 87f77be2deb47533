// Stand-in for the Unity engine: Component, Behaviour and MonoBehaviour (not Unity's code).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Component : Object
	{
		GameObject owner;
		internal void Attach(GameObject go) { owner = go; }
		internal Component CloneFor(GameObject go)
		{
			// MemberwiseClone copies every field, private and non-serialized ones included, and
			// the copy shares with the original any list or other object a field refers to.
			// Unity's Instantiate differs: it copies only serialized fields and gives the copy its
			// own lists.
			var copy = (Component)MemberwiseClone();
			copy.ResetIdentity(go);
			return copy;
		}
		internal virtual void ResetIdentity(GameObject go) { owner = go; destroyed = false; }
		// After Instantiate: references to objects of the cloned tree point at their copies, as in the engine.
		internal virtual void Remap(Dictionary<Object, Object> map)
		{
			for (Type t = GetType(); t != null && t.Assembly != typeof(Component).Assembly; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(this);
					if (v is Object o && !ReferenceEquals(o, null) && map.TryGetValue(o, out Object copy)) f.SetValue(this, copy);
					else if (v is Events.UnityEventBase e) f.SetValue(this, e.Copy(map));
					else if (v is Object[] arr && arr.Any(x => !ReferenceEquals(x, null) && map.ContainsKey(x)))
					{
						var a = (Object[])arr.Clone();
						for (int i = 0; i < a.Length; i++) if (!ReferenceEquals(a[i], null) && map.TryGetValue(a[i], out Object c)) a[i] = c;
						f.SetValue(this, a);
					}
					else if (v is Array structs && structs.GetType().GetElementType().IsValueType && !structs.GetType().GetElementType().IsPrimitive)
						f.SetValue(this, RemapStructs(structs, map));
				}
		}
		// Serialized structs in an array (e.g. a list of entries, each naming an object): their references are remapped too.
		static Array RemapStructs(Array arr, Dictionary<Object, Object> map)
		{
			var a = (Array)arr.Clone();
			FieldInfo[] fields = arr.GetType().GetElementType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			for (int i = 0; i < a.Length; i++)
			{
				object boxed = a.GetValue(i);
				foreach (FieldInfo f in fields)
					if (f.GetValue(boxed) is Object o && !ReferenceEquals(o, null) && map.TryGetValue(o, out Object copy)) f.SetValue(boxed, copy);
				a.SetValue(boxed, i);
			}
			return a;
		}
		internal override bool IsAlive { get { return !destroyed && owner != null && !owner.destroyed; } }

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }
		public bool CompareTag(string tag) { return owner.CompareTag(tag); }

		public Component GetComponent(Type type) { return owner.GetComponent(type); }
		public T GetComponent<T>() { return owner.GetComponent<T>(); }
		public Component GetComponent(string type) { return owner.GetComponent(type); }
		public T[] GetComponents<T>() { return owner.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive) { return owner.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>() { return owner.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return owner.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return owner.GetComponentInParent<T>(); }

		public void SendMessage(string methodName) { owner.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { owner.SendMessage(methodName, value); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { owner.SendMessage(methodName, value, options); }
		public void SendMessage(string methodName, SendMessageOptions options) { owner.SendMessage(methodName, options); }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				if (this is MonoBehaviour mb && gameObject.activeInHierarchy && Engine.Awakened(mb))
					Messages.Call(mb, value ? "OnEnable" : "OnDisable", null);
			}
		}
		public bool isActiveAndEnabled { get { return isEnabled && gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		internal List<Coroutine> coroutines = new List<Coroutine>();
		internal List<Engine.Invocation> invokes = new List<Engine.Invocation>();

		internal override void ResetIdentity(GameObject go)
		{
			base.ResetIdentity(go);
			awoken = started = false;
			coroutines = new List<Coroutine>();
			invokes = new List<Engine.Invocation>();
		}


		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			object result = Messages.Invoke(this, methodName, value);
			return result is IEnumerator routine ? Engine.StartCoroutine(this, routine) : null;
		}
		public void StopAllCoroutines() { coroutines.ForEach(c => c.finished = true); }

		public void Invoke(string methodName, float time) { invokes.Add(new Engine.Invocation(methodName, Time.time + time)); }
		public void CancelInvoke() { invokes.Clear(); }
		public void CancelInvoke(string methodName) { invokes.RemoveAll(i => i.methodName == methodName); }
	}
}
