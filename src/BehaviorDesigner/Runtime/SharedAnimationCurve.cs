/*
 * Serializable shared variable holding an AnimationCurve; the implicit conversion wraps a raw
 * curve in a new instance.
 */
using System;
using UnityEngine;

namespace BehaviorDesigner.Runtime {
    [Serializable]
    public class SharedAnimationCurve : SharedVariable<AnimationCurve> {
        public static implicit operator SharedAnimationCurve(AnimationCurve value) {
            return new SharedAnimationCurve { mValue = value };
        }
    }
}
