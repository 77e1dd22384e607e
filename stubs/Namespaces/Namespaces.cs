// Stand-in for outside libraries whose namespaces the game only imports (no type from them is used).
namespace Pathfinding { }
namespace RotaryHeart.Lib.SerializableDictionary { }
namespace Febucci.UI { }
namespace AOT { }
