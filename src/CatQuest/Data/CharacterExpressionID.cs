using System;
using UnityEngine;

#if UNITY_EDITOR
using UnityEditor;
#endif

namespace CatQuest.Data
{
    [Serializable]
    [CreateAssetMenu(menuName = "CatQuest/Data/Characters/Character Expression ID", fileName = "Assets/CQ2/Data/Characters/Expressions/NewCharacterExpression")]
    public sealed class CharacterExpressionID : ScriptableObject
    {
    }
}
