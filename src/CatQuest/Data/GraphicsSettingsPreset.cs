using System;
using CatQuest.Data;
using Entitas.CodeGeneration.Attributes;
using UnityEngine;
using Sirenix.OdinInspector;

#if UNITY_EDITOR
using UnityEditor;
#endif

namespace CatQuest.Data
{
    [Serializable]
    [Config]
    [Unique]
    [ComponentName("GraphicsSettings")]
    [CreateAssetMenu(menuName = "CatQuest/Data/Config/Graphics", fileName = "Assets/CQ2/Data/Config/NewGraphicsSettingsPreset")]
    public class GraphicsSettingsPreset : ScriptableObject
    {
        private static int[] FPSDropdownList = {30, 50, 60};
        private static int[] VSyncDropdownList = {0, 1};

        static ValueDropdownList<int> OnOffDropdownList = new ValueDropdownList<int>
        {
            { "Off", 0 },
            { "On",  1 },
        };

        [ValueDropdown("VSyncDropdownList")]
        public int vSyncCount = 1;

        [ValueDropdown("FPSDropdownList")]
        public int fps = 60;

        [ValueDropdown("OnOffDropdownList")]
        public int water = 1;

        [ValueDropdown("OnOffDropdownList")]
        public int screenOverlay = 1;
    }
}
