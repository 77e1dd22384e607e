/*
 * Serializable shared int; assigning a plain int creates a new SharedInt holding that value.
 */
using System;

namespace BehaviorDesigner.Runtime {
    [Serializable]
    public class SharedInt : SharedVariable<int> {
        public static implicit operator SharedInt(int value) {
            return new SharedInt { mValue = value };
        }
    }
}
