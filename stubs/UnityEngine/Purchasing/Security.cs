// Stands in for Unity IAP's receipt validation namespace, imported but unused by the game; a namespace with no type doesn't reach other assemblies, hence the marker.
namespace UnityEngine.Purchasing.Security
{
    internal static class NamespaceMarker
    {
    }
}
