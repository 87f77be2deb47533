// Stand-in for the Unity engine: EventSystem and its input modules, which keep the selection and send pointer events to the UI under the pointer (not Unity's code).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
	public abstract class UIBehaviour : MonoBehaviour
	{
		// After Instantiate, a reference to an object of the cloned tree points at its copy.
		internal static T Mapped<T>(T o, Dictionary<Object, Object> map) where T : Object
		{
			return !ReferenceEquals(o, null) && map.TryGetValue(o, out Object copy) ? (T)copy : o;
		}
	}

	public class EventSystem : UIBehaviour
	{
		static readonly List<EventSystem> systems = new List<EventSystem>();
		static EventSystem() { Engine.StateReset += () => systems.Clear(); }

		GameObject selected;
		bool selecting;

		public static EventSystem current { get { return systems.Count > 0 ? systems[0] : null; } }
		public GameObject currentSelectedGameObject { get { return selected; } }

		void OnEnable() { systems.Add(this); }
		void OnDisable() { systems.Remove(this); }

		public void SetSelectedGameObject(GameObject selected)
		{
			if (selecting) { Debug.LogError("Attempting to select " + selected + " while already selecting an object."); return; }
			if (selected == this.selected) return;
			selecting = true;
			try
			{
				var data = new BaseEventData(this);
				UIEvents.Send<IDeselectHandler>(this.selected, h => h.OnDeselect(data));
				this.selected = selected;
				UIEvents.Send<ISelectHandler>(selected, h => h.OnSelect(data));
			}
			finally { selecting = false; }
		}

		// The hits of every enabled GraphicRaycaster, the canvas made last first, each canvas's topmost first.
		public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
		{
			raycastResults.Clear();
			foreach (GraphicRaycaster r in FindObjectsOfType<GraphicRaycaster>().Reverse()) r.Raycast(eventData, raycastResults);
		}

		public bool IsPointerOverGameObject() { return TopHit(UIEvents.PointerPosition()) != null; }

		internal GameObject TopHit(Vector2 position)
		{
			var hits = new List<RaycastResult>();
			RaycastAll(new PointerEventData(this) { position = position }, hits);
			return hits.Count > 0 ? hits[0].gameObject : null;
		}

		void Update()
		{
			if (current != this) return;
			Canvas.DriveAll();
			BaseInputModule module = GetComponents<BaseInputModule>().FirstOrDefault(m => m.isActiveAndEnabled);
			if (module != null) module.Process(this);
		}
	}

	public abstract class BaseInputModule : UIBehaviour
	{
		GameObject[] pressed = new GameObject[3];
		List<GameObject> hovered = new List<GameObject>();
		Vector2? lastPosition;

		internal override void ResetIdentity(GameObject go)
		{
			base.ResetIdentity(go);
			pressed = new GameObject[3];
			hovered = new List<GameObject>();
		}

		// One frame of pointer input: hover changes, then presses and releases of each mouse button (a touch is the left button).
		internal void Process(EventSystem system)
		{
			Vector2 position = UIEvents.PointerPosition();
			bool touchDown = Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began;
			bool touchUp = Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended;
			bool anyButton = touchDown || touchUp || Enumerable.Range(0, 3).Any(b => Input.GetMouseButtonDown(b) || Input.MouseUp(b));
			if (lastPosition == position && !anyButton) return;
			lastPosition = position;
			GameObject over = system.TopHit(position);
			var data = new PointerEventData(system) { position = position };
			UpdateHover(over, data);
			for (int b = 0; b < 3; b++)
			{
				data.button = (PointerEventData.InputButton)b;
				if (Input.GetMouseButtonDown(b) || (b == 0 && touchDown)) Press(system, over, b);
				if (Input.MouseUp(b) || (b == 0 && touchUp))
				{
					GameObject clicked = UIEvents.Handler<IPointerClickHandler>(over);
					if (clicked != null && clicked == pressed[b]) UIEvents.Send<IPointerClickHandler>(clicked, h => h.OnPointerClick(data));
					pressed[b] = null;
				}
			}
		}

		void Press(EventSystem system, GameObject over, int button)
		{
			pressed[button] = UIEvents.Handler<IPointerClickHandler>(over);
			// A press selects the Selectable under the pointer, or clears the selection.
			GameObject target = null;
			for (Transform t = over != null ? over.transform : null; t != null && target == null; t = t.parent)
				if (t.gameObject.GetComponents<Selectable>().Any(s => s.isActiveAndEnabled) || UIEvents.On<ISelectHandler>(t.gameObject).Any()) target = t.gameObject;
			Selectable selectable = target != null ? target.GetComponent<Selectable>() : null;
			if (selectable != null && !selectable.IsInteractable()) target = null;
			if (target != system.currentSelectedGameObject) system.SetSelectedGameObject(target);
		}

		void UpdateHover(GameObject over, PointerEventData data)
		{
			var now = new List<GameObject>();
			for (Transform t = over != null ? over.transform : null; t != null; t = t.parent) now.Add(t.gameObject);
			foreach (GameObject go in hovered.Where(g => g && !now.Contains(g)).ToArray()) UIEvents.Send<IPointerExitHandler>(go, h => h.OnPointerExit(data));
			foreach (GameObject go in now.Where(g => !hovered.Contains(g)).Reverse().ToArray()) UIEvents.Send<IPointerEnterHandler>(go, h => h.OnPointerEnter(data));
			hovered = now;
		}
	}

	public class StandaloneInputModule : BaseInputModule { }
	public class TouchInputModule : BaseInputModule { }

	// How events reach handlers: every enabled component on the object that takes the event; a handler's exception is logged.
	internal static class UIEvents
	{
		internal static Vector2 PointerPosition() { return Input.touchCount > 0 ? Input.GetTouch(0).position : (Vector2)Input.mousePosition; }
		internal static List<T> On<T>(GameObject go)
		{
			if (go == null) return new List<T>();
			return go.GetComponents<T>().Where(h => !(h is Behaviour b) || b.isActiveAndEnabled).ToList();
		}
		// The object itself or its nearest parent that takes the event.
		internal static GameObject Handler<T>(GameObject go)
		{
			for (Transform t = go != null ? go.transform : null; t != null; t = t.parent) if (On<T>(t.gameObject).Count > 0) return t.gameObject;
			return null;
		}
		internal static void Send<T>(GameObject go, Action<T> call)
		{
			foreach (T h in On<T>(go))
				try { call(h); } catch (Exception e) { Debug.LogException(e); }
		}
	}
}
