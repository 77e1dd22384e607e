using System;
using UnityEngine;

#if UNITY_EDITOR
using UnityEditor;
#endif

namespace CatQuest.Data
{
    [Serializable]
    [CreateAssetMenu(menuName = "CatQuest/Data/Camera/Preset", fileName = "Assets/CQ2/Data/Camera/Presets/NewCameraPreset")]
    public class CameraPreset : ScriptableObject
    {
        [Serializable]
        public class UIScale
        {
            public float skillUI       = 1f;
            public float playerHUD     = 1f;
            public float worldButton   = 1f;
            public float inventoryButton = 1f;
            public float menus         = 1f;
            public float panels        = 1f;
            public float keyart        = 1f;
            public float dialogPanel   = 1f;
            public float healthBars    = 1f;
        }

        public Vector3       rotation;
        public int           fieldOfView;
        public Vector2       offset;
        public UIScale       uiScales;
        public bool          autoFOV;
    }
}
