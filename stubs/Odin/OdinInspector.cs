// Stand-in for Odin Inspector (Sirenix.OdinInspector): editor-only dropdown list and attribute.
using System;
using System.Collections.Generic;

namespace Sirenix.OdinInspector
{
    /// <summary>Named values shown by an inspector dropdown.</summary>
    public class ValueDropdownList<T> : List<KeyValuePair<string, T>>
    {
        public void Add(string text, T value)
        {
            Add(new KeyValuePair<string, T>(text, value));
        }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
    public class ValueDropdownAttribute : Attribute
    {
        public string MemberName;

        public ValueDropdownAttribute(string memberName)
        {
            MemberName = memberName;
        }
    }
}
