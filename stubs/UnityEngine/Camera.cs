// Stand-in for the Unity engine: Camera, which holds its settings and projects between screen, viewport and world as a perspective or orthographic camera looking along its forward (not Unity's code).
using System;
using System.Linq;

namespace UnityEngine
{
	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }
	public enum RenderingPath { UsePlayerSettings = -1, VertexLit = 0, Forward = 1, DeferredLighting = 2, DeferredShading = 3 }

	public class Camera : Behaviour
	{
		// The first enabled camera tagged "MainCamera" on an active object.
		public static Camera main { get { return FindObjectsOfType(typeof(Camera)).Cast<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera")); } }

		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		public float fieldOfView { get; set; } = 60f;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);
		public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
		public int cullingMask { get; set; } = -1;
		public RenderingPath actualRenderingPath { get { return RenderingPath.Forward; } }
		// The whole screen is the camera's view: its width over its height.
		static float aspect { get { return (float)Screen.width / Math.Max(1, Screen.height); } }

		// Half the view's height and width at distance 1 (perspective) or in units (orthographic).
		float HalfHeight(float distance) { return orthographic ? orthographicSize : (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f) * distance; }

		// Viewport (0..1 across the screen) and a distance along forward to a world point.
		Vector3 ViewportToWorld(float vx, float vy, float distance)
		{
			float h = HalfHeight(distance);
			var local = new Vector3((vx * 2f - 1f) * h * aspect, (vy * 2f - 1f) * h, distance);
			return transform.position + transform.rotation * local;
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float h = HalfHeight(orthographic ? 1f : v.z);
			if (h == 0f) h = 1e-6f;
			return new Vector3(0.5f + v.x / (h * aspect) / 2f, 0.5f + v.y / h / 2f, v.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = WorldToViewportPoint(position);
			return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		}
		// z of the point is the distance along the camera's forward.
		public Vector3 ScreenToWorldPoint(Vector3 position) { return ViewportToWorld(position.x / Screen.width, position.y / Screen.height, position.z); }

		// From the near plane: through the point (perspective) or along forward (orthographic).
		public Ray ViewportPointToRay(Vector3 position)
		{
			Vector3 origin = ViewportToWorld(position.x, position.y, nearClipPlane);
			Vector3 direction = orthographic ? transform.forward : origin - transform.position;
			return new Ray(origin, direction);
		}
		public Ray ScreenPointToRay(Vector3 position) { return ViewportPointToRay(new Vector3(position.x / Screen.width, position.y / Screen.height, 0f)); }
	}
}
