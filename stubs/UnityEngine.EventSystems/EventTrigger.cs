// Stand-in for the Unity engine: EventTrigger, which passes the UI events it gets to the callbacks of its entries (not Unity's code).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.EventSystems
{
	/// <summary>
	/// Only five of Unity's trigger kinds exist here, with Unity's numbers. Unity's EventTrigger
	/// also takes pointer down and up, drag, scroll, submit and other events.
	/// </summary>
	public enum EventTriggerType { PointerEnter = 0, PointerExit = 1, PointerClick = 4, Select = 9, Deselect = 10 }

	public class EventTrigger : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler, ISelectHandler, IDeselectHandler
	{
		[Serializable] public class TriggerEvent : UnityEvent<BaseEventData> { }
		[Serializable] public class Entry
		{
			public EventTriggerType eventID = EventTriggerType.PointerClick;
			public TriggerEvent callback = new TriggerEvent();
		}

		List<Entry> entries = new List<Entry>();
		public List<Entry> triggers { get { return entries; } set { entries = value; } }

		internal override void Remap(Dictionary<Object, Object> map)
		{
			base.Remap(map);
			entries = entries.Select(e => new Entry { eventID = e.eventID, callback = e.callback.CopyFor(new TriggerEvent(), map) }).ToList();
		}

		void Fire(EventTriggerType id, BaseEventData data)
		{
			foreach (Entry e in entries.ToArray()) if (e.eventID == id && e.callback != null) e.callback.Invoke(data);
		}
		public virtual void OnPointerEnter(PointerEventData eventData) { Fire(EventTriggerType.PointerEnter, eventData); }
		public virtual void OnPointerExit(PointerEventData eventData) { Fire(EventTriggerType.PointerExit, eventData); }
		public virtual void OnPointerClick(PointerEventData eventData) { Fire(EventTriggerType.PointerClick, eventData); }
		public virtual void OnSelect(BaseEventData eventData) { Fire(EventTriggerType.Select, eventData); }
		public virtual void OnDeselect(BaseEventData eventData) { Fire(EventTriggerType.Deselect, eventData); }
	}
}
