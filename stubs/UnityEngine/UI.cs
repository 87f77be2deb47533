// Stand-in for the Unity engine: RectTransform (rectangles in screen pixels, as on an overlay canvas), Canvas, CanvasGroup, Font, TextAnchor; nothing is drawn (not Unity's code).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum TextAnchor { MiddleCenter = 4 }

	public class Font : Object { }

	public struct UILineInfo { public int startCharIdx; }
	public sealed class TextGenerator
	{
		public IList<UILineInfo> lines { get; } = new List<UILineInfo>();
		public int lineCount { get { return lines.Count; } }
	}

	public sealed class CanvasGroup : Behaviour
	{
		public float alpha { get; set; } = 1f;
	}

	// A root canvas covers the screen: it sits at the screen's centre, scaled by scaleFactor, in pixel units.
	public sealed class Canvas : Behaviour
	{
		public float scaleFactor { get; set; } = 1f;

		internal static void DriveAll() { foreach (Canvas c in FindObjectsOfType<Canvas>()) (c.transform as RectTransform)?.Drive(); }
	}

	public sealed class RectTransform : Transform
	{
		Vector2 min = new Vector2(0.5f, 0.5f), max = new Vector2(0.5f, 0.5f), pivotPoint = new Vector2(0.5f, 0.5f), size = new Vector2(100f, 100f);

		public Vector2 pivot { get { return pivotPoint; } set { pivotPoint = value; } }
		public Vector2 sizeDelta { get { return size; } set { size = value; } }

		// The pivot's place relative to the point the anchors give within the parent's rect.
		public Vector2 anchoredPosition
		{
			get { return (Vector2)localPosition - AnchorPoint(); }
			set { Vector2 a = AnchorPoint() + value; localPosition = new Vector3(a.x, a.y, localPosition.z); }
		}
		public Vector2 offsetMin
		{
			get { return anchoredPosition - Scale(size, pivotPoint); }
			set { Vector2 d = value - offsetMin; size -= d; anchoredPosition += Scale(d, new Vector2(1f - pivotPoint.x, 1f - pivotPoint.y)); }
		}
		public Vector2 offsetMax
		{
			get { return anchoredPosition + Scale(size, new Vector2(1f - pivotPoint.x, 1f - pivotPoint.y)); }
			set { Vector2 d = value - offsetMax; size += d; anchoredPosition += Scale(d, pivotPoint); }
		}

		// The rectangle in local space, around the pivot.
		public Rect rect
		{
			get
			{
				if (parent == null) Drive();
				RectTransform p = parent as RectTransform;
				Rect pr = p != null ? p.rect : new Rect();
				Vector2 s = Scale(new Vector2(pr.width, pr.height), max - min) + size;
				return new Rect(-pivotPoint.x * s.x, -pivotPoint.y * s.y, s.x, s.y);
			}
		}

		// Bottom left, top left, top right, bottom right.
		public void GetWorldCorners(Vector3[] fourCornersArray)
		{
			Rect r = rect;
			fourCornersArray[0] = TransformPoint(new Vector3(r.xMin, r.yMin, 0f));
			fourCornersArray[1] = TransformPoint(new Vector3(r.xMin, r.yMax, 0f));
			fourCornersArray[2] = TransformPoint(new Vector3(r.xMax, r.yMax, 0f));
			fourCornersArray[3] = TransformPoint(new Vector3(r.xMax, r.yMin, 0f));
		}

		internal bool ContainsScreenPoint(Vector2 point)
		{
			Rect r = rect;
			Vector3 local = InverseTransformPoint(new Vector3(point.x, point.y, position.z));
			return r.Contains(new Vector2(local.x, local.y));
		}

		Vector2 AnchorPoint()
		{
			RectTransform p = parent as RectTransform;
			if (p == null) return Vector2.zero;
			Rect pr = p.rect;
			Vector2 lerp = min + Scale(max - min, pivotPoint);
			return new Vector2(pr.x + pr.width * lerp.x, pr.y + pr.height * lerp.y);
		}
		// A root canvas is placed over the screen.
		internal void Drive()
		{
			Canvas c = parent == null ? GetComponents<Canvas>().FirstOrDefault(x => x.enabled) : null;
			if (c == null) return;
			float s = c.scaleFactor;
			min = max = pivotPoint = new Vector2(0.5f, 0.5f);
			size = new Vector2(Screen.width / s, Screen.height / s);
			localPosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
			localScale = new Vector3(s, s, s);
		}
		static Vector2 Scale(Vector2 a, Vector2 b) { return new Vector2(a.x * b.x, a.y * b.y); }
	}
}
