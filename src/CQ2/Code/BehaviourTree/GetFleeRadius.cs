/*
 * Action that copies the flee radius from the entity's unit data into storeIn; MonsterCanFlee
 * treats any radius above zero as able to flee.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using CQ2.Code;
using UnityEngine;

namespace CQ2.Code.BehaviourTree
{
    [TaskCategory("Cat Quest/Entity")]
    public class GetFleeRadius : Action
    {
        public SharedGameEntity entity;
        public SharedFloat storeIn;

        public override TaskStatus OnUpdate()
        {
            GameEntity e = entity.Value;
            storeIn.Value = e.unit.data.fleeRadius;
            return TaskStatus.Success;
        }
    }
}
