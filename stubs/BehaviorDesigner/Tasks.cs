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
    /// A node of a tree. Each run calls OnStart first when the task is not already running, then
    /// OnUpdate; Running keeps it running into the next tick.
    /// </summary>
    public abstract class Task
    {
        bool running;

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
        /// the others are copied.
        /// </summary>
        internal virtual Task CloneFor(Behavior behavior)
        {
            var copy = (Task)MemberwiseClone();
            copy.running = false;
            for (var type = GetType(); type != typeof(Task); type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (typeof(SharedVariable).IsAssignableFrom(field.FieldType))
                        field.SetValue(copy, behavior.Bind((SharedVariable)field.GetValue(this), field.FieldType));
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

        internal override Task CloneFor(Behavior behavior)
        {
            var copy = (ParentTask)base.CloneFor(behavior);
            copy.Children = Children.ConvertAll(child => child.CloneFor(behavior));
            return copy;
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

    public abstract class Composite : ParentTask
    {
        protected int currentChild;

        public override void OnStart()
        {
            currentChild = 0;
        }
    }

    /// <summary>Runs the children in order until one fails; succeeds when all succeed.</summary>
    public class Sequence : Composite
    {
        public override TaskStatus OnUpdate()
        {
            for (; currentChild < Children.Count; currentChild++)
            {
                var status = Children[currentChild].Run();
                if (status != TaskStatus.Success)
                    return status;
            }
            return TaskStatus.Success;
        }
    }

    /// <summary>Runs the children in order until one succeeds; fails when all fail.</summary>
    public class Selector : Composite
    {
        public override TaskStatus OnUpdate()
        {
            for (; currentChild < Children.Count; currentChild++)
            {
                var status = Children[currentChild].Run();
                if (status != TaskStatus.Failure)
                    return status;
            }
            return TaskStatus.Failure;
        }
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
