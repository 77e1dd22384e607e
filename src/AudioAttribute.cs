/// <summary>
/// Tags component classes for the Entitas Audio context by passing "Audio" to the base attribute.
/// </summary>
public sealed class AudioAttribute : Entitas.CodeGeneration.Attributes.ContextAttribute
{
    public AudioAttribute() : base("Audio")
    {
    }
}
