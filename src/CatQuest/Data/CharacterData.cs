using System;
using UnityEngine;

#if UNITY_EDITOR
using UnityEditor;
#endif

namespace CatQuest.Data
{
    [Serializable]
    [CreateAssetMenu(menuName = "CatQuest/Data/Characters/Character", fileName = "Assets/CQ2/Data/Characters/New Character")]
    public class CharacterData : BaseDatabaseEntry
    {
        [Serializable]
        public class ExpressionSet
        {
            public Sprite eyes;
            public Sprite mouth;
            public string expressionName = "default";
        }

        public string characterName;
        public string characterNameTerm;

        public ExpressionSet[] expressionFeatures = new ExpressionSet[0];

        public Sprite basePortrait;

        public Color nameColor;
    }
}
