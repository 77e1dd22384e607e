// Stand-in for DOTween (DG.Tweening): unclamped interpolation of the tweened value types.
using UnityEngine;

namespace DG.Tweening
{
    internal static class Lerp
    {
        internal static float Float(float a, float b, float t)
        {
            return a + (b - a) * t;
        }

        internal static Vector2 Vector2(Vector2 a, Vector2 b, float t)
        {
            return new Vector2(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t);
        }

        internal static Vector3 Vector3(Vector3 a, Vector3 b, float t)
        {
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }

        internal static Color Color(Color a, Color b, float t)
        {
            return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
        }
    }
}

namespace DG.Tweening.Core { internal static class NamespaceMarker { } }
namespace DG.Tweening.Core.Enums { internal static class NamespaceMarker { } }
namespace DG.Tweening.Plugins.Core { internal static class NamespaceMarker { } }
namespace DG.Tweening.Plugins.Core.PathCore { internal static class NamespaceMarker { } }
namespace DG.DemiLib { internal static class NamespaceMarker { } }
namespace DG.DeExtensions { internal static class NamespaceMarker { } }
