/*
 * Action that stores the Unity transform of the entity's view in storeIn so that transform-based
 * tasks can track that entity; it always succeeds.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using CQ2.Code;
using UnityEngine;

namespace CQ2.Code.BehaviourTree
{
    [TaskCategory("Cat Quest/Entity")]
    public class GetViewTransform : Action
    {
        public SharedGameEntity entity;
        public SharedTransform storeIn;

        public override TaskStatus OnUpdate()
        {
            GameEntity e = entity.Value;
            storeIn.Value = e.view.transform;
            return TaskStatus.Success;
        }
    }
}
