// Stand-in for PlayMaker (headless): FSM variables, looked up by name.
using System.Collections.Generic;

namespace HutongGames.PlayMaker
{
    /// <summary>
    /// A variable an action field points at. Action fields that name an FSM variable hold the same
    /// instance as FsmVariables, so both see one value.
    /// </summary>
    public abstract class NamedVariable
    {
        public string Name { get; set; }

        internal NamedVariable Clone()
        {
            return (NamedVariable)MemberwiseClone();
        }
    }

    public class FsmBool : NamedVariable
    {
        public bool Value { get; set; }
        public static implicit operator FsmBool(bool value) { return new FsmBool { Value = value }; }
    }

    public class FsmInt : NamedVariable
    {
        public int Value { get; set; }
        public static implicit operator FsmInt(int value) { return new FsmInt { Value = value }; }
    }

    public class FsmFloat : NamedVariable
    {
        public float Value { get; set; }
        public static implicit operator FsmFloat(float value) { return new FsmFloat { Value = value }; }
    }

    public class FsmString : NamedVariable
    {
        public string Value { get; set; }
        public static implicit operator FsmString(string value) { return new FsmString { Value = value }; }
    }

    public class FsmObject : NamedVariable
    {
        public UnityEngine.Object Value { get; set; }
        public object RawValue { get { return Value; } }
    }

    public class FsmGameObject : NamedVariable
    {
        public UnityEngine.GameObject Value { get; set; }
    }

    public class FsmArray : NamedVariable
    {
        public UnityEngine.Object[] objectReferences { get; set; } = new UnityEngine.Object[0];
        public string[] stringValues { get; set; } = new string[0];

        /// <summary>Length of whichever array holds the values.</summary>
        public int Length { get { return objectReferences.Length > 0 ? objectReferences.Length : stringValues.Length; } }
    }

    /// <summary>
    /// The variables of one FSM. Find* returns null for an unknown name; Get* adds the variable
    /// when it is missing, which is how the host declares an FSM's variables.
    /// </summary>
    public class FsmVariables
    {
        readonly Dictionary<string, NamedVariable> variables = new Dictionary<string, NamedVariable>();

        T Find<T>(string name) where T : NamedVariable
        {
            NamedVariable variable;
            return variables.TryGetValue(name, out variable) ? variable as T : null;
        }

        T Get<T>(string name) where T : NamedVariable, new()
        {
            T variable = Find<T>(name);
            if (variable == null)
            {
                variable = new T { Name = name };
                variables[name] = variable;
            }
            return variable;
        }

        /// <summary>Copies every variable into other; returns each original with its copy.</summary>
        internal Dictionary<NamedVariable, NamedVariable> CopyInto(FsmVariables other)
        {
            var map = new Dictionary<NamedVariable, NamedVariable>();
            foreach (var pair in variables)
            {
                var copy = pair.Value.Clone();
                other.variables[pair.Key] = copy;
                map[pair.Value] = copy;
            }
            return map;
        }

        public FsmBool FindFsmBool(string name) { return Find<FsmBool>(name); }
        public FsmInt FindFsmInt(string name) { return Find<FsmInt>(name); }
        public FsmFloat FindFsmFloat(string name) { return Find<FsmFloat>(name); }
        public FsmString FindFsmString(string name) { return Find<FsmString>(name); }
        public FsmObject FindFsmObject(string name) { return Find<FsmObject>(name); }
        public FsmGameObject FindFsmGameObject(string name) { return Find<FsmGameObject>(name); }
        public FsmArray FindFsmArray(string name) { return Find<FsmArray>(name); }

        public FsmBool GetFsmBool(string name) { return Get<FsmBool>(name); }
        public FsmInt GetFsmInt(string name) { return Get<FsmInt>(name); }
        public FsmFloat GetFsmFloat(string name) { return Get<FsmFloat>(name); }
        public FsmString GetFsmString(string name) { return Get<FsmString>(name); }
        public FsmObject GetFsmObject(string name) { return Get<FsmObject>(name); }
        public FsmGameObject GetFsmGameObject(string name) { return Get<FsmGameObject>(name); }
        public FsmArray GetFsmArray(string name) { return Get<FsmArray>(name); }
    }
}
