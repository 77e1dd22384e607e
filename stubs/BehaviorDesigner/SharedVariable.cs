// Stand-in for Behavior Designer (headless): shared variables of a tree (the game holds the Shared* kinds).
using System;
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
    /// <summary>
    /// A task field of this type with a Name is bound to the tree's variable of that name, so every
    /// task naming it and Behavior.SetVariableValue reach the same instance.
    /// </summary>
    [Serializable]
    public abstract class SharedVariable
    {
        public string Name { get; set; }

        public abstract object GetValue();
        public abstract void SetValue(object value);

        internal SharedVariable Clone()
        {
            return (SharedVariable)MemberwiseClone();
        }
    }

    [Serializable]
    public class SharedVariable<T> : SharedVariable
    {
        protected T mValue;

        public T Value
        {
            get { return mValue; }
            set { mValue = value; }
        }

        public override object GetValue()
        {
            return mValue;
        }

        public override void SetValue(object value)
        {
            mValue = value == null ? default(T) : (T)value;
        }

        public override string ToString()
        {
            return mValue == null ? "null" : mValue.ToString();
        }
    }

    [Serializable]
    public class SharedVector3 : SharedVariable<Vector3>
    {
        public static implicit operator SharedVector3(Vector3 value)
        {
            return new SharedVector3 { mValue = value };
        }
    }
}
