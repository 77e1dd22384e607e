using UnityEngine;

namespace CatQuest.Data
{
    /// <summary>
    /// Text data for equipment passive descriptions.
    /// </summary>
    public class PassiveTextData : ScriptableObject
    {
    }
}
