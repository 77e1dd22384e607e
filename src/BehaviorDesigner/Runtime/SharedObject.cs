/*
 * Serializable shared UnityEngine.Object; because the conversion is explicit, callers must write a
 * cast to wrap an object.
 */
using System;
using UnityEngine;

namespace BehaviorDesigner.Runtime {
    [Serializable]
    public class SharedObject : SharedVariable<UnityEngine.Object> {
        public static explicit operator SharedObject(UnityEngine.Object value) {
            return new SharedObject { mValue = (UnityEngine.Object)value };
        }
    }
}
