// Stand-in for the Unity engine: colliders, ray casts against them in 3D and in the x-y plane, and rigidbodies that hold their values and simulate nothing (not Unity's code).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct LayerMask
	{
		public int value { get; set; }
		public static implicit operator int(LayerMask mask) { return mask.value; }
		// The engine's built-in layers; the game's own layer names are not known here (-1, as for an unknown name).
		public static int NameToLayer(string layerName)
		{
			switch (layerName)
			{
				case "Default": return 0;
				case "TransparentFX": return 1;
				case "Ignore Raycast": return 2;
				case "Water": return 4;
				case "UI": return 5;
				default: return -1;
			}
		}
	}

	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public float distance { get; set; }
		public Collider collider { get; internal set; }
	}

	public struct RaycastHit2D
	{
		internal float distance;
		public Vector2 point { get; internal set; }
		public Collider2D collider { get; internal set; }
		public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		internal bool Live { get { return enabled && gameObject.activeInHierarchy; } }
		// Empty for a disabled collider or an inactive object, as in the engine.
		public Bounds bounds { get { return Live ? WorldBounds() : new Bounds(Vector3.zero, Vector3.zero); } }
		internal virtual Bounds WorldBounds() { return new Bounds(transform.position, Vector3.zero); }
		// Where the ray enters the shape; a ray starting inside does not hit it.
		internal virtual bool Cast(Ray ray, out Vector3 point) { point = Vector3.zero; return false; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;

		internal override Bounds WorldBounds()
		{
			var b = new Bounds(transform.TransformPoint(center), Vector3.zero);
			for (int i = 0; i < 8; i++)
				b.Encapsulate(transform.TransformPoint(center + new Vector3(size.x * ((i & 1) - 0.5f), size.y * (((i >> 1) & 1) - 0.5f), size.z * (((i >> 2) & 1) - 0.5f))));
			return b;
		}
		internal override bool Cast(Ray ray, out Vector3 point)
		{
			point = Vector3.zero;
			Vector3 origin = transform.InverseTransformPoint(ray.origin);
			Vector3 direction = transform.InverseTransformPoint(ray.origin + ray.direction) - origin;
			var box = new Bounds(center, size);
			if (box.Contains(origin) || !box.IntersectRay(new Ray(origin, direction), out float distance)) return false;
			point = transform.TransformPoint(origin + direction.normalized * distance);
			return true;
		}
	}

	public class Collider2D : Behaviour
	{
		public Vector2 offset { get; set; }
		internal bool Live { get { return enabled && gameObject.activeInHierarchy; } }
		// The outline in the object's own space, before the offset.
		internal virtual Vector2[] Outline { get { return new Vector2[0]; } }
		internal Vector2[] WorldOutline() { return Outline.Select(p => (Vector2)transform.TransformPoint(p + offset)).ToArray(); }

		// Empty for a disabled collider or an inactive object, as in the engine.
		public Bounds bounds
		{
			get
			{
				Vector2[] outline = WorldOutline();
				if (!Live || outline.Length == 0) return new Bounds(Vector3.zero, Vector3.zero);
				float z = transform.position.z;
				var b = new Bounds(new Vector3(outline[0].x, outline[0].y, z), Vector3.zero);
				foreach (Vector2 p in outline) b.Encapsulate(new Vector3(p.x, p.y, z));
				return b;
			}
		}

		// Even-odd rule over the outline.
		public bool OverlapPoint(Vector2 point) { return Live && Inside(WorldOutline(), point); }
		static bool Inside(Vector2[] poly, Vector2 p)
		{
			bool inside = false;
			for (int i = 0, j = poly.Length - 1; i < poly.Length; j = i++)
				if ((poly[i].y > p.y) != (poly[j].y > p.y) && p.x < (poly[j].x - poly[i].x) * (p.y - poly[i].y) / (poly[j].y - poly[i].y) + poly[i].x)
					inside = !inside;
			return inside;
		}

		// Distance along the (unit) direction to where the ray meets the outline; 0 when it starts inside.
		internal bool Cast(Vector2 origin, Vector2 direction, float maxDistance, out float distance)
		{
			distance = float.PositiveInfinity;
			Vector2[] poly = WorldOutline();
			if (Inside(poly, origin)) { distance = 0f; return true; }
			for (int i = 0, j = poly.Length - 1; i < poly.Length; j = i++)
			{
				Vector2 a = poly[j], edge = poly[i] - poly[j], toA = a - origin;
				float denom = Cross(direction, edge);
				if (Math.Abs(denom) < 1e-9f) continue;
				float t = Cross(toA, edge) / denom, u = Cross(toA, direction) / denom;
				if (t >= 0f && u >= 0f && u <= 1f && t < distance) distance = t;
			}
			return distance <= maxDistance;
		}
		static float Cross(Vector2 a, Vector2 b) { return a.x * b.y - a.y * b.x; }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size { get; set; } = new Vector2(1f, 1f);
		internal override Vector2[] Outline
		{
			get { float x = size.x / 2f, y = size.y / 2f; return new[] { new Vector2(-x, -y), new Vector2(x, -y), new Vector2(x, y), new Vector2(-x, y) }; }
		}
	}

	public class PolygonCollider2D : Collider2D
	{
		Vector2[] shape = new Vector2[0];
		public Vector2[] points { get { return (Vector2[])shape.Clone(); } set { shape = value == null ? new Vector2[0] : (Vector2[])value.Clone(); } }
		internal override Vector2[] Outline { get { return shape; } }
	}

	public class Rigidbody : Component
	{
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
		public Vector3 velocity { get; set; }
		public void AddForce(Vector3 force) { }
	}

	public class Rigidbody2D : Component
	{
		public Vector2 position
		{
			get { return transform.position; }
			set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
		}
		public Vector2 velocity { get; set; }
		public void AddForce(Vector2 force) { }
	}

	public static class Physics
	{
		const int DefaultRaycastLayers = ~(1 << 2);

		internal static IEnumerable<T> LiveColliders<T>(int layerMask) where T : Component
		{
			return Engine.LiveObjects().Where(g => g.activeInHierarchy && (layerMask & (1 << g.layer)) != 0).SelectMany(g => g.components.OfType<T>()).Where(c => !c.destroyed);
		}

		// The nearest hit within maxDistance.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			hitInfo = new RaycastHit();
			bool found = false;
			foreach (Collider c in LiveColliders<Collider>(layerMask))
			{
				if (!c.enabled || !c.Cast(ray, out Vector3 point)) continue;
				float distance = Vector3.Distance(ray.origin, point);
				if (distance > maxDistance || found && distance >= hitInfo.distance) continue;
				hitInfo = new RaycastHit { point = point, distance = distance, collider = c };
				found = true;
			}
			return found;
		}
	}

	public static class Physics2D
	{
		const int DefaultRaycastLayers = ~(1 << 2);

		// The nearest collider the ray from origin meets within distance; one the origin is inside is met at once.
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			Vector2 dir = direction.normalized;
			var best = new RaycastHit2D();
			foreach (Collider2D c in Physics.LiveColliders<Collider2D>(layerMask))
				if (c.enabled && c.Cast(origin, dir, distance, out float d) && (best.collider == null || d < best.distance))
					best = new RaycastHit2D { collider = c, point = origin + dir * d, distance = d };
			return best;
		}

		// A 3D ray against the 2D colliders, each lying in the x-y plane at its object's z; the nearest first.
		public static RaycastHit2D GetRayIntersection(Ray ray, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			var best = new RaycastHit2D();
			if (Math.Abs(ray.direction.z) < 1e-9f) return best;
			foreach (Collider2D c in Physics.LiveColliders<Collider2D>(layerMask))
			{
				float t = (c.transform.position.z - ray.origin.z) / ray.direction.z;
				if (t < 0f || t > distance || best.collider != null && t >= best.distance) continue;
				Vector3 p = ray.GetPoint(t);
				if (c.OverlapPoint(p)) best = new RaycastHit2D { collider = c, point = p, distance = t };
			}
			return best;
		}
	}
}
