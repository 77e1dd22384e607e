// Stand-in for Behavior Designer (headless): tasks, composites and their attributes.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace BehaviorDesigner.Runtime.Tasks
{
    public enum TaskStatus
    {
        Inactive,
        Failure,
        Success,
        Running
    }

    /// <summary>
    /// Which running tasks a composite's Conditional children stop when their result changes: Self,
    /// the composite's own later children; LowerPriority, the later children of its parent.
    /// </summary>
    public enum AbortType
    {
        None,
        Self,
        LowerPriority,
        Both
    }

    /// <summary>
    /// A node of a tree. Each run calls OnStart first when the task is not already running, then
    /// OnUpdate; Running keeps it running into the next tick.
    /// </summary>
    public abstract class Task
    {
        internal bool running;

        public virtual void OnStart()
        {
        }

        public virtual TaskStatus OnUpdate()
        {
            return TaskStatus.Success;
        }

        /// <summary>Editor defaults of the fields; the stand-in never calls it.</summary>
        public virtual void OnReset()
        {
        }

        internal TaskStatus Run()
        {
            if (!running)
            {
                running = true;
                OnStart();
            }
            var status = OnUpdate();
            if (status != TaskStatus.Running)
                running = false;
            return status;
        }

        /// <summary>Drops a run in progress, so the next run starts over.</summary>
        internal virtual void Stop()
        {
            running = false;
        }

        /// <summary>
        /// A copy for one tree: shared variables with a Name are bound to the tree's variables,
        /// the others are copied. A field holding tasks (the children, or a task another task
        /// reads) holds their copies, one copy a task in copies.
        /// </summary>
        internal Task CloneFor(Behavior behavior, Dictionary<Task, Task> copies)
        {
            Task copy;
            if (copies.TryGetValue(this, out copy))
                return copy;
            copy = (Task)MemberwiseClone();
            copy.running = false;
            copies.Add(this, copy);
            for (var type = GetType(); type != typeof(Task); type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var value = field.GetValue(this);
                    if (typeof(SharedVariable).IsAssignableFrom(field.FieldType))
                        field.SetValue(copy, behavior.Bind((SharedVariable)value, field.FieldType));
                    else if (value is Task task)
                        field.SetValue(copy, task.CloneFor(behavior, copies));
                    else if (value is List<Task> tasks)
                        field.SetValue(copy, tasks.ConvertAll(child => child.CloneFor(behavior, copies)));
                }
            }
            return copy;
        }
    }

    public abstract class Action : Task
    {
    }

    public abstract class Conditional : Task
    {
    }

    public abstract class ParentTask : Task
    {
        /// <summary>Host side: the child tasks, in order.</summary>
        public List<Task> Children = new List<Task>();

        public virtual bool CanReevaluate()
        {
            return false;
        }

        internal override void Stop()
        {
            base.Stop();
            foreach (var child in Children)
                child.Stop();
        }
    }

    /// <summary>Runs its one child and returns the child's status.</summary>
    public abstract class Decorator : ParentTask
    {
        public override TaskStatus OnUpdate()
        {
            return Children.Count > 0 ? Children[0].Run() : TaskStatus.Success;
        }
    }

    /// <summary>
    /// Runs the children in order while each gives Next. While a child runs, the Conditional
    /// children before it are run again (abortType Self or Both), and so are those of an earlier
    /// composite child with LowerPriority or Both, up to where that child stopped; a changed
    /// result stops the running child.
    /// </summary>
    public abstract class Composite : ParentTask
    {
        public AbortType abortType;
        protected int currentChild;

        /// <summary>The status that moves on to the next child; the composite gives it when all did.</summary>
        internal abstract TaskStatus Next { get; }

        bool AbortsSelf => abortType == AbortType.Self || abortType == AbortType.Both;

        bool AbortsLowerPriority => abortType == AbortType.LowerPriority || abortType == AbortType.Both;

        public override void OnStart()
        {
            currentChild = 0;
        }

        public override TaskStatus OnUpdate()
        {
            if (currentChild < Children.Count && Children[currentChild].running)
            {
                for (var i = 0; i < currentChild; i++)
                {
                    var child = Children[i];
                    if (child is Conditional && AbortsSelf)
                    {
                        var status = child.Run();
                        if (status == Next)
                            continue;
                        Children[currentChild].Stop();
                        currentChild = i;
                        return status;
                    }
                    if (child is Composite composite && composite.AbortsLowerPriority && composite.ConditionsChanged())
                    {
                        Children[currentChild].Stop();
                        currentChild = i;
                        break;
                    }
                }
            }
            for (; currentChild < Children.Count; currentChild++)
            {
                var status = Children[currentChild].Run();
                if (status != Next)
                    return status;
            }
            return Next;
        }

        /// <summary>
        /// After this composite ended: whether a Conditional child up to the one it stopped at now
        /// gives another result.
        /// </summary>
        bool ConditionsChanged()
        {
            for (var i = 0; i <= currentChild && i < Children.Count; i++)
            {
                if (Children[i] is Conditional && (Children[i].Run() == Next) != (i < currentChild))
                    return true;
            }
            return false;
        }
    }

    /// <summary>Runs the children in order until one fails; succeeds when all succeed.</summary>
    public class Sequence : Composite
    {
        internal override TaskStatus Next => TaskStatus.Success;
    }

    /// <summary>Runs the children in order until one succeeds; fails when all fail.</summary>
    public class Selector : Composite
    {
        internal override TaskStatus Next => TaskStatus.Failure;
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class TaskCategoryAttribute : Attribute
    {
        public TaskCategoryAttribute(string category) { Category = category; }
        public string Category { get; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class TaskDescriptionAttribute : Attribute
    {
        public TaskDescriptionAttribute(string description) { Description = description; }
        public string Description { get; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class TaskIconAttribute : Attribute
    {
        public TaskIconAttribute(string iconPath) { IconPath = iconPath; }
        public string IconPath { get; }
    }
}
