/*
 * Wraps a single Color in an editor-creatable asset that other assets can reference.
 */
using System;
using UnityEngine;

namespace CatQuest.Data
{
    [Serializable]
    [CreateAssetMenu(menuName = "CatQuest/Data/Colors", fileName = "Assets/CQ2/Data/Colors/NewColor")]
    public class ColorData : ScriptableObject
    {
        public Color color;
    }
}
