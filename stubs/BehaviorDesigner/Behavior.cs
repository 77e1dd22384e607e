// Stand-in for Behavior Designer (headless): the tree component, tree assets and the manager that ticks trees.
using System;
using System.Collections.Generic;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
    /// <summary>
    /// A tree asset. Its graph is what the asset file would hold; the host builds it in code and
    /// sets Root.
    /// </summary>
    public class ExternalBehavior : ScriptableObject
    {
        /// <summary>Host side: the root task of the graph. Each Behavior runs its own copy.</summary>
        public Task Root { get; set; }

        /// <summary>The graph is already objects, so there is nothing to unpack.</summary>
        public void Init()
        {
        }
    }

    /// <summary>
    /// Runs a copy of its ExternalBehavior's graph, one tick per BehaviorManager.Tick while
    /// enabled. When the root completes, OnBehaviorEnd is raised and the tree either stops or,
    /// with RestartWhenComplete, starts over on the next tick.
    /// </summary>
    public class Behavior : MonoBehaviour
    {
        public delegate void BehaviorHandler(Behavior behavior);

        ExternalBehavior externalBehavior;
        [NonSerialized] Task root;
        [NonSerialized] Dictionary<string, SharedVariable> variables = new Dictionary<string, SharedVariable>();
        [NonSerialized] bool running;

        public event BehaviorHandler OnBehaviorEnd;

        public bool RestartWhenComplete { get; set; }

        /// <summary>Setting it stops the tree; its tasks and variables are rebuilt from the new graph.</summary>
        public ExternalBehavior ExternalBehavior
        {
            get { return externalBehavior; }
            set
            {
                DisableBehavior();
                externalBehavior = value;
                Build();
            }
        }

        void Build()
        {
            variables = new Dictionary<string, SharedVariable>();
            root = externalBehavior != null && externalBehavior.Root != null ? externalBehavior.Root.CloneFor(this, new Dictionary<Task, Task>()) : null;
        }

        public void EnableBehavior()
        {
            if (root == null)
                Build();
            running = root != null;
        }

        /// <summary>Stops the tree; the next EnableBehavior starts it from the root.</summary>
        public void DisableBehavior()
        {
            if (root != null)
                root.Stop();
            running = false;
        }

        /// <summary>Sets the tree variable of that name; names no task uses are ignored.</summary>
        public void SetVariableValue(string name, object value)
        {
            if (root == null)
                Build();
            SharedVariable variable;
            if (variables.TryGetValue(name, out variable))
                variable.SetValue(value);
        }

        public SharedVariable GetVariable(string name)
        {
            SharedVariable variable;
            return variables.TryGetValue(name, out variable) ? variable : null;
        }

        internal SharedVariable Bind(SharedVariable variable, Type fieldType)
        {
            if (variable == null)
                return (SharedVariable)Activator.CreateInstance(fieldType);
            if (string.IsNullOrEmpty(variable.Name))
                return variable.Clone();

            SharedVariable shared;
            if (variables.TryGetValue(variable.Name, out shared))
                return fieldType.IsInstanceOfType(shared) ? shared : variable.Clone();
            shared = variable.Clone();
            variables.Add(variable.Name, shared);
            return shared;
        }

        internal void Tick()
        {
            if (!running)
                return;
            if (root.Run() == TaskStatus.Running)
                return;
            if (!RestartWhenComplete)
                running = false;
            OnBehaviorEnd?.Invoke(this);
        }
    }

    /// <summary>Trees are ticked by hand, through instance.</summary>
    public class BehaviorManager
    {
        public static readonly BehaviorManager instance = new BehaviorManager();

        public void Tick(Behavior behavior)
        {
            behavior.Tick();
        }
    }
}
