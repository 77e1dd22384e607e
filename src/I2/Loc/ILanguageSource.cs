using UnityEngine;


namespace I2.Loc
{
    /// <summary>
    /// Implemented by objects that hold their own language source rather than pointing to a shared
    /// one.
    /// </summary>
    public interface ILanguageSource  // For when the Source is Here on in other monos
    {
        LanguageSourceData SourceData { get; set; }
    }
}
