// Stand-in for the Unity engine: UI layout, scroll, effect and scaler components that hold their values, and the GraphicRaycaster (not Unity's code).
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class LayoutElement : UIBehaviour
	{
		public virtual float minWidth { get; set; } = -1f;
		public virtual float minHeight { get; set; } = -1f;
		public virtual float preferredWidth { get; set; } = -1f;
		public virtual float preferredHeight { get; set; } = -1f;
	}

	public abstract class HorizontalOrVerticalLayoutGroup : UIBehaviour
	{
		public float spacing { get; set; }
	}
	public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup { }

	public class ScrollRect : UIBehaviour
	{
		public RectTransform content { get; set; }
		internal override void Remap(Dictionary<Object, Object> map) { base.Remap(map); content = Mapped(content, map); }
		public float horizontalNormalizedPosition { get { return h; } set { h = Mathf.Clamp01(value); } }
		public float verticalNormalizedPosition { get { return v; } set { v = Mathf.Clamp01(value); } }
		float h, v = 1f;
	}

	public class Shadow : UIBehaviour
	{
		public Color effectColor { get; set; } = new Color(0f, 0f, 0f, 0.5f);
	}
	public class Outline : Shadow { }

	public class CanvasScaler : UIBehaviour
	{
		public float matchWidthOrHeight { get; set; }
	}

	public class GraphicRaycaster : UIBehaviour
	{
		// Appends the graphics under the point that take raycasts, the topmost (last in the tree) first.
		public void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
		{
			var hits = new List<RaycastResult>();
			Collect(transform, eventData.position, hits);
			hits.Reverse();
			resultAppendList.AddRange(hits);
		}
		static void Collect(Transform t, Vector2 point, List<RaycastResult> hits)
		{
			if (!t.gameObject.activeInHierarchy) return;
			// Unity skips graphics whose raycastTarget is off and sorts hits by depth. Here every
			// enabled graphic under the point counts, ordered by its place in the tree.
			foreach (Graphic g in t.GetComponents<Graphic>())
				if (g.enabled && g.rectTransform != null && g.rectTransform.ContainsScreenPoint(point))
					hits.Add(new RaycastResult { gameObject = g.gameObject });
			foreach (Transform child in t) Collect(child, point, hits);
		}
	}
}
