// Stand-in for Unity IAP's UnityEngine.Purchasing.Security (receipt validation). The game imports
// the namespace but uses it only in code that is not compiled here, so the namespace holds just
// this internal marker, which lets the import resolve.
namespace UnityEngine.Purchasing.Security
{
    class NamespaceMarker
    {
    }
}
