// Stands in for the TinyJson library's namespace, imported but unused by the game; a namespace with no type doesn't reach other assemblies, hence the marker.
namespace TinyJson
{
    internal static class NamespaceMarker
    {
    }
}
