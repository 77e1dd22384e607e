/*
 * Serializable shared Quaternion; the implicit conversion wraps a rotation value in a new
 * SharedQuaternion instance.
 */
using System;
using UnityEngine;

namespace BehaviorDesigner.Runtime {
    [Serializable]
    public class SharedQuaternion : SharedVariable<Quaternion> {
        public static implicit operator SharedQuaternion(Quaternion value) {
            return new SharedQuaternion { mValue = value };
        }
    }
}
