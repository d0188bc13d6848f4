// Stand-in for the Unity engine (UnityEngine.EventSystems) and TextMesh Pro (TMPro): the files import them but use no type.
namespace UnityEngine.EventSystems
{
    internal static class Marker
    {
    }
}

namespace TMPro
{
    internal static class Marker
    {
    }
}
