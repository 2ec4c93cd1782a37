// Stand-in for the UnityEngine.UI namespace: two scripts import it and use none of its types.
namespace UnityEngine.UI
{
    internal static class UINamespace { }
}
