/*
 * Editor-creatable asset holding just a transition color and a duration, with no behaviour of its
 * own.
 */
using System;
using UnityEngine;

namespace CatQuest.Data
{
    [Serializable]
    [CreateAssetMenu(menuName = "CatQuest/Data/Camera/Transitions", fileName = "Assets/CQ2/Data/Camera/Transitions/NewCameraTransition")]
    public class CameraTransitionData : ScriptableObject
    {
        public Color color;
        public float duration;
    }
}
