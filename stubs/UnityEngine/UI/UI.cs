// Stand-in for the namespace of Unity's UI package, which Arrow imports and uses nothing of.
namespace UnityEngine.UI
{
    internal class Namespace
    {
    }
}
