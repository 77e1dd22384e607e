/*
 * Serializable shared list of UnityEngine.Object; the implicit conversion wraps the given list in
 * a new instance rather than building a new list.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

namespace BehaviorDesigner.Runtime {
    [Serializable]
    public class SharedObjectList : SharedVariable<List<UnityEngine.Object>> {
        public static implicit operator SharedObjectList(List<UnityEngine.Object> value) {
            return new SharedObjectList { mValue = value };
        }
    }
}
