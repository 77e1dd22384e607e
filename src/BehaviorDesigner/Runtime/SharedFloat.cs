/*
 * Serializable shared float; tasks such as EntityUnitsWithinDistance rely on its conversion when
 * they write distance = 0f.
 */
using System;

namespace BehaviorDesigner.Runtime {
    [Serializable]
    public class SharedFloat : SharedVariable<float> {
        public static implicit operator SharedFloat(float value) {
            // Unlike the sibling wrappers, this conversion sets the value through the Value
            // property.
            return new SharedFloat { Value = value };
        }
    }
}
