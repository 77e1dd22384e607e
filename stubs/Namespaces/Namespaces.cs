// Stand-in for outside libraries whose namespaces the game only imports (no type from them is used).
namespace Pathfinding { internal static class NamespaceMarker { } }
namespace RotaryHeart.Lib.SerializableDictionary { internal static class NamespaceMarker { } }
namespace Febucci.UI { internal static class NamespaceMarker { } }
namespace AOT { internal static class NamespaceMarker { } }
