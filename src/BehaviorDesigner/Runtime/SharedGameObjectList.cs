/*
 * Serializable shared list of GameObjects; the implicit conversion wraps the given list in a new
 * instance rather than building a new list.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

namespace BehaviorDesigner.Runtime {
    [Serializable]
    public class SharedGameObjectList : SharedVariable<List<GameObject>> {
        public static implicit operator SharedGameObjectList(List<GameObject> value) {
            return new SharedGameObjectList { mValue = value };
        }
    }
}
