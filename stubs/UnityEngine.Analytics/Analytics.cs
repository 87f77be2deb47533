// Stand-in for the Unity engine: the game imports UnityEngine.Analytics but uses nothing from it, so the namespace only has to exist.
namespace UnityEngine.Analytics
{
	static class NamespaceMarker { }
}
