// Stand-in for PlayMaker (headless): attributes on actions and their fields (editor hints, no runtime effect).
using System;

namespace HutongGames.PlayMaker
{
    public enum UIHint
    {
        None,
        TextArea,
        Variable
    }

    public enum VariableType
    {
        Unknown,
        Float,
        Int,
        Bool,
        GameObject,
        String,
        Object,
        Array
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActionCategoryAttribute : Attribute
    {
        public ActionCategoryAttribute(string category) { Category = category; }
        public string Category { get; }
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string text) { Text = text; }
        public string Text { get; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RequiredFieldAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class UIHintAttribute : Attribute
    {
        public UIHintAttribute(UIHint hint) { Hint = hint; }
        public UIHint Hint { get; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class ObjectTypeAttribute : Attribute
    {
        public ObjectTypeAttribute(Type objectType) { ObjectType = objectType; }
        public Type ObjectType { get; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideIfAttribute : Attribute
    {
        public HideIfAttribute(string test) { Test = test; }
        public string Test { get; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class ArrayEditorAttribute : Attribute
    {
        /// <summary>
        /// Only the variable or object type is kept; elementName, fixedSize, minSize and maxSize
        /// are dropped, while PlayMaker's attribute stores them for its array editor.
        /// </summary>
        public ArrayEditorAttribute(VariableType variableType, string elementName = "", int fixedSize = 0, int minSize = 0)
        {
            VariableType = variableType;
        }

        public ArrayEditorAttribute(Type objectType, string elementName = "", int fixedSize = 0, int minSize = 0, int maxSize = 65536)
        {
            ObjectType = objectType;
        }

        public VariableType VariableType { get; }
        public Type ObjectType { get; }
    }
}
