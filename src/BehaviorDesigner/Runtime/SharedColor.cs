/*
 * Serializable shared Color; the implicit conversion lets a raw Color be assigned wherever a
 * SharedColor is expected.
 */
using System;
using UnityEngine;

namespace BehaviorDesigner.Runtime {
    [Serializable]
    public class SharedColor : SharedVariable<Color> {
        public static implicit operator SharedColor(Color value) {
            return new SharedColor { mValue = value };
        }
    }
}
