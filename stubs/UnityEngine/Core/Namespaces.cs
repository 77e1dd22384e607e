// Stand-in for the Unity engine (headless): namespaces the game only imports.
namespace UnityEngine.Assertions { internal static class NamespaceMarker { } }
namespace UnityEngine.AI { internal static class NamespaceMarker { } }
namespace UnityEngine.Audio { internal static class NamespaceMarker { } }
namespace UnityEngine.U2D { internal static class NamespaceMarker { } }
namespace UnityEngine.TextCore.LowLevel { internal static class NamespaceMarker { } }
namespace UnityEngine.Scripting.APIUpdating { internal static class NamespaceMarker { } }
namespace UnityEngine.Rendering.PostProcessing { internal static class NamespaceMarker { } }
namespace UnityEngine.Playables { internal static class NamespaceMarker { } }
namespace UnityEngine.LowLevel { internal static class NamespaceMarker { } }
namespace UnityEditor { internal static class NamespaceMarker { } }
