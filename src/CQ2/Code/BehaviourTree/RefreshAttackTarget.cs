/*
 * Decorator that, on each update, points targetTransform at the view of the input-selected entity
 * when one exists and keeps the last value otherwise. It then returns the result of the base
 * decorator's update.
 */
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;

namespace CQ2.Code.BehaviourTree
{
    [TaskCategory("Cat Quest/Mobile")]
    [TaskDescription("Stores the player's move target in a variable.")]
    [TaskIcon("Assets/Behavior Designer Movement/Editor/Icons/{SkinColor}WithinDistanceIcon.png")]
    public class RefreshAttackTarget : Decorator
    {
        public SharedGameEntity entity;
        public SharedTransform targetTransform;

        /// <summary>
        /// Returning true marks this decorator as one that Behavior Designer may re-evaluate.
        /// </summary>
        public override bool CanReevaluate()
        {
            return true;
        }

        public override TaskStatus OnUpdate()
        {
            var playerEntity = entity.Value;
            if(Contexts.sharedInstance.input.hasInputSelectedGameEntity)
            {
                targetTransform.Value = Contexts.sharedInstance.input.inputSelectedGameEntity.value.view.transform;
            }
            return base.OnUpdate();
        }
    }
}
