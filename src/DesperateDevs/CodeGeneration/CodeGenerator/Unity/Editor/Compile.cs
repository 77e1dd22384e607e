using System.Xml.Serialization;

namespace DesperateDevs.CodeGeneration.CodeGenerator.Unity.Editor
{
    /// <summary>
    /// Declares no members.
    /// </summary>
    class Compile
    {
    }
}
