// Stand-in for the Unity engine: Selectable, Button, Toggle, InputField, which keep their state and raise their events; nothing is drawn (not Unity's code).
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[Serializable]
	public struct ColorBlock
	{
		public Color normalColor { get; set; }
		public Color highlightedColor { get; set; }
		public Color pressedColor { get; set; }
		public float colorMultiplier { get; set; }
	}

	public class Selectable : UIBehaviour, IPointerExitHandler
	{
		public bool interactable { get; set; } = true;
		/// <summary>
		/// Every colour is white here; Unity's default block dims the highlighted and pressed
		/// colours.
		/// </summary>
		public ColorBlock colors { get; set; } = new ColorBlock { normalColor = Color.white, highlightedColor = Color.white, pressedColor = Color.white, colorMultiplier = 1f };
		public Image image { get; set; }

		internal override void Remap(Dictionary<Object, Object> map) { base.Remap(map); image = Mapped(image, map); }

		/// <summary>
		/// Unity also returns false under a CanvasGroup that blocks interaction; here only the flag
		/// counts.
		/// </summary>
		public virtual bool IsInteractable() { return interactable; }
		internal bool CanAct { get { return isActiveAndEnabled && IsInteractable(); } }
		public virtual void Select()
		{
			// Unity skips this while already selecting; here SetSelectedGameObject then logs an
			// error.
			EventSystem system = EventSystem.current;
			if (system != null) system.SetSelectedGameObject(gameObject);
		}
		// Leaving ends the highlight, which is only drawn.
		public virtual void OnPointerExit(PointerEventData eventData) { }
	}

	public class Button : Selectable, IPointerClickHandler
	{
		[Serializable] public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

		internal override void Remap(Dictionary<Object, Object> map) { base.Remap(map); onClick = onClick.CopyFor(new ButtonClickedEvent(), map); }

		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (eventData.button == PointerEventData.InputButton.Left && CanAct) onClick.Invoke();
		}
	}

	public class Toggle : Selectable, IPointerClickHandler
	{
		[Serializable] public class ToggleEvent : UnityEvent<bool> { }
		public ToggleEvent onValueChanged = new ToggleEvent();
		bool on;

		internal override void Remap(Dictionary<Object, Object> map) { base.Remap(map); onValueChanged = onValueChanged.CopyFor(new ToggleEvent(), map); }

		public bool isOn
		{
			get { return on; }
			set { if (on == value) return; on = value; onValueChanged.Invoke(on); }
		}
		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (eventData.button == PointerEventData.InputButton.Left && CanAct) isOn = !isOn;
		}
	}

	public class InputField : Selectable
	{
		[Serializable] public class OnChangeEvent : UnityEvent<string> { }
		public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
		string value = "";

		internal override void Remap(Dictionary<Object, Object> map) { base.Remap(map); onValueChanged = onValueChanged.CopyFor(new OnChangeEvent(), map); }

		public string text
		{
			get { return value; }
			set { string v = value ?? ""; if (this.value == v) return; this.value = v; onValueChanged.Invoke(v); }
		}
		// Ends an edit with the keyboard; the host types key by key and leaves no edit open.
		public void DeactivateInputField() { }
	}
}
