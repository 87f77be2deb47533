// Stand-in for the Unity engine: the graphics API kinds SystemInfo reports (not Unity's code).
namespace UnityEngine.Rendering
{
	public enum GraphicsDeviceType { OpenGL2 = 0, Null = 4, OpenGLCore = 17 }
}
