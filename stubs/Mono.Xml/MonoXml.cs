// Stand-in for Mono.Xml (shipped with Unity's runtime): the game imports the namespace but uses nothing from it, so it only has to exist.
namespace Mono.Xml
{
	static class NamespaceMarker { }
}
