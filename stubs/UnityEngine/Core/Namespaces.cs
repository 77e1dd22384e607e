// Stand-in for the Unity engine (headless): namespaces the game only imports.
namespace UnityEngine.Assertions { }
namespace UnityEngine.AI { }
namespace UnityEngine.Audio { }
namespace UnityEngine.U2D { }
namespace UnityEngine.TextCore.LowLevel { }
namespace UnityEngine.Scripting.APIUpdating { }
namespace UnityEngine.Rendering.PostProcessing { }
namespace UnityEngine.Playables { }
namespace UnityEngine.LowLevel { }
namespace UnityEditor { }
