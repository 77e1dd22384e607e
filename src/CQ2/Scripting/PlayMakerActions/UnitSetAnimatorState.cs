/*
 * PlayMaker action that sets a quest unit's humanoid animator state and finishes after a delay
 * chosen for that state. The unit is found by its FSM variable name, and the enum is mapped to an
 * animator hash. A DOTween sequence calls Finish once the wait has passed.
 */
using DG.Tweening;
using HutongGames.PlayMaker;

namespace CQ2.Scripting.PlayMakerActions
{
    [ActionCategory("CatQuest")]
    public class UnitSetAnimatorState : FsmStateAction
    {
        [RequiredField]
        [UIHint(UIHint.Variable)]
        [ObjectType(typeof(GameEntityObjectWrapper))]
        public FsmObject unit;
        public HumanoidAnimatorStateEnum state;

        public override void Reset()
        {
            state = HumanoidAnimatorStateEnum.Idle;
        }

        public override void OnEnter()
        {
            Contexts.sharedInstance.quest.GetEntityWithQuestUnitFsmVariableName(unit.Name).questUnit.entity.unitViewController.value.SetAnimatorState(GetStateHash(state));

            DOTween.Sequence()
                .AppendInterval(GetWaitTime())
                .AppendCallback(Finish);
        }

        /// <summary>
        /// Unknown enum values fall back to the Idle hash, the same as Idle itself.
        /// </summary>
        private int GetStateHash(HumanoidAnimatorStateEnum state)
        {
            switch (state)
            {
                case HumanoidAnimatorStateEnum.Hit:
                    return Constants.AnimatorHash.HitState;
                case HumanoidAnimatorStateEnum.Die:
                    return Constants.AnimatorHash.DieState;
                case HumanoidAnimatorStateEnum.Wake:
                    return Constants.AnimatorHash.WakeState;
                case HumanoidAnimatorStateEnum.Idle:
                default:
                    return Constants.AnimatorHash.IdleState;
            }
        }

        /// <summary>
        /// Wait in seconds before Finish: Hit 0.2, Die and Wake 0.5. Idle and unknown values wait
        /// 0, so the sequence calls Finish with no delay.
        /// </summary>
        private float GetWaitTime()
        {
            switch (state)
            {
                case HumanoidAnimatorStateEnum.Hit:
                    return 0.2f;
                case HumanoidAnimatorStateEnum.Die:
                    return 0.5f;
                case HumanoidAnimatorStateEnum.Wake:
                    return 0.5f;
                case HumanoidAnimatorStateEnum.Idle:
                default:
                    return 0f;
            }
        }
    }
}
