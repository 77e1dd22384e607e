/*
 * Reads one float stat of the chosen player character and writes it into an FSM float variable,
 * then finishes in the same frame.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace CQ2.Scripting.PlayMakerActions
{
    [ActionCategory("CatQuest")]
    public class PlayerGetFloatStat : FsmStateAction
    {
        public PlayerCharacter playerId;
        public PlayerFloatStatEnum stat;
        public FsmFloat storeResult;

        public override void Reset()
        {
            // With no variable assigned, the stat is still read but then dropped.
            storeResult = null;
        }

        public override void OnEnter()
        {
            var value = GetStatValue(playerId, stat);
            StoreResult(storeResult, value);

            Finish();
        }

        private float GetStatValue(PlayerCharacter playerCharacter, PlayerFloatStatEnum stat)
        {
            var entity = ScriptingUtils.GetPlayerEntity(playerCharacter);

            // AttackRange and ChargeRange come from components on the entity, while AttackSpeed
            // and MoveSpeed come from its stats block.
            switch (stat)
            {
                case PlayerFloatStatEnum.AttackRange:
                    return entity.attackRange.value;
                case PlayerFloatStatEnum.AttackSpeed:
                    return entity.stats.attackSpeed.Value;
                case PlayerFloatStatEnum.ChargeRange:
                    return entity.chargeRange.value;
                case PlayerFloatStatEnum.MoveSpeed:
                    return entity.stats.moveSpeed.Value;
                default:
                    {
                        // Any enum value without a case throws, so a stat added to
                        // PlayerFloatStatEnum needs a case here.
                        throw new UnityException("PlayerGetFloatStat stat not found, cannot get stat value.");
                    }
            }
        }

        private void StoreResult(FsmFloat fsmFloat, float value)
        {
            // The null check lets the action run with no result variable set.
            if (fsmFloat != null)
            {
                fsmFloat.Value = value;
            }
        }
    }

}
