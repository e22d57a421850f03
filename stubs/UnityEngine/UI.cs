// Stand-in for the UnityEngine.UI namespace, which some scripts name in a using directive and
// otherwise leave unused.
namespace UnityEngine.UI
{
}
