/*
 * Serializable shared bool; assigning a plain bool to a SharedBool field creates a new wrapper
 * holding it.
 */
using System;

namespace BehaviorDesigner.Runtime {
    [Serializable]
    public class SharedBool : SharedVariable<bool> {
        public static implicit operator SharedBool(bool value) {
            return new SharedBool { mValue = value };
        }
    }
}
