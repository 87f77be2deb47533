// Stand-in for the Unity engine: renderers, ParticleEmitter, TextMesh and Light, which hold their state and draw nothing; a renderer's bounds are a box at its object (not Unity's code).
using System;
using System.Linq;

namespace UnityEngine
{
	public enum LightType { Spot, Directional, Point, Area }
	public enum LightShadows { None, Hard, Soft }

	public class Renderer : Component
	{
		Material shared = new Material { name = "Default-Material" };
		bool ownMaterial;
		Bounds? setBounds;

		internal override void ResetIdentity(GameObject go) { base.ResetIdentity(go); ownMaterial = false; }

		public bool enabled { get; set; } = true;
		public int sortingOrder { get; set; }
		public string sortingLayerName { get; set; } = "Default";
		public Material sharedMaterial { get { return shared; } set { shared = value; ownMaterial = false; } }
		// The renderer's own copy of its material, made on first use as the engine does.
		public Material material
		{
			get
			{
				if (!ownMaterial && shared != null) { shared = shared.Copy(); ownMaterial = true; }
				return shared;
			}
			set { shared = value; ownMaterial = true; }
		}

		// The box's size before the object's scale.
		internal virtual Vector3 LocalSize { get { return Vector3.one; } }
		// The world box around the object's box, unless set.
		public Bounds bounds
		{
			get
			{
				if (setBounds.HasValue) return setBounds.Value;
				Vector3 half = LocalSize * 0.5f;
				var b = new Bounds(transform.position, Vector3.zero);
				for (int i = 0; i < 8; i++)
					b.Encapsulate(transform.TransformPoint(new Vector3((i & 1) == 0 ? -half.x : half.x, (i & 2) == 0 ? -half.y : half.y, (i & 4) == 0 ? -half.z : half.z)));
				return b;
			}
			set { setBounds = value; }
		}

		// Seen by an enabled camera: the bounds' corners project onto the screen between its near and far planes.
		public bool isVisible
		{
			get
			{
				if (!enabled || !gameObject.activeInHierarchy) return false;
				Bounds b = bounds;
				foreach (Camera cam in FindObjectsOfType(typeof(Camera)).Cast<Camera>())
				{
					float x0 = float.MaxValue, x1 = float.MinValue, y0 = float.MaxValue, y1 = float.MinValue, z0 = float.MaxValue, z1 = float.MinValue;
					for (int i = 0; i < 8; i++)
					{
						Vector3 v = cam.WorldToViewportPoint(new Vector3((i & 1) == 0 ? b.min.x : b.max.x, (i & 2) == 0 ? b.min.y : b.max.y, (i & 4) == 0 ? b.min.z : b.max.z));
						x0 = Math.Min(x0, v.x); x1 = Math.Max(x1, v.x); y0 = Math.Min(y0, v.y); y1 = Math.Max(y1, v.y); z0 = Math.Min(z0, v.z); z1 = Math.Max(z1, v.z);
					}
					if (z1 >= cam.nearClipPlane && z0 <= cam.farClipPlane && (!cam.orthographic && z0 < cam.nearClipPlane || x1 >= 0f && x0 <= 1f && y1 >= 0f && y0 <= 1f)) return true;
				}
				return false;
			}
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
		// A sprite is 100 pixels to the unit.
		internal override Vector3 LocalSize { get { return sprite == null ? Vector3.zero : new Vector3(sprite.rect.width / 100f, sprite.rect.height / 100f, 0f); } }
	}

	public class MeshRenderer : Renderer { }

	public class LineRenderer : Renderer
	{
		Vector3[] points = new Vector3[2];
		internal override void ResetIdentity(GameObject go) { base.ResetIdentity(go); points = (Vector3[])points.Clone(); }
		public void SetPosition(int index, Vector3 position) { points[index] = position; }
	}

	// The old particle system: it only holds whether it emits.
	public class ParticleEmitter : Component
	{
		public bool emit { get; set; } = true;
	}

	public class TextMesh : Component
	{
		public TextAnchor anchor { get; set; }
	}

	public class Light : Behaviour
	{
		public LightType type { get; set; } = LightType.Point;
		public float intensity { get; set; } = 1f;
		public float range { get; set; } = 10f;
		public float spotAngle { get; set; } = 30f;
		public LightShadows shadows { get; set; } = LightShadows.None;
	}
}
