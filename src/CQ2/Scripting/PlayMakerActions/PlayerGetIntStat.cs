/*
 * Reads one integer stat of the chosen player character and writes it into an FSM int variable,
 * then finishes in the same frame.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace CQ2.Scripting.PlayMakerActions
{
    [ActionCategory("CatQuest")]
    public class PlayerGetIntStat : FsmStateAction
    {
        public PlayerCharacter playerCharacter;
        public PlayerIntStatEnum stat;
        public FsmInt storeResult;

        public override void Reset()
        {
            // With no variable assigned, the stat is still read but then dropped.
            storeResult = null;
        }

        public override void OnEnter()
        {
            var value = GetStatValue(playerCharacter, stat);
            StoreResult(storeResult, value);

            Finish();
        }

        private int GetStatValue(PlayerCharacter playerCharacter, PlayerIntStatEnum stat)
        {
            // The entity is looked up before the switch, even for Level, which does not use it.
            GameEntity entity = ScriptingUtils.GetPlayerEntity(playerCharacter);

            switch (stat)
            {
                case PlayerIntStatEnum.Level:
                    // Level comes from the shared game state rather than from the entity, so it is
                    // the same for either character.
                    return Contexts.sharedInstance.gameState.level.value;
                case PlayerIntStatEnum.Health:
                    // The remaining stats each read Value from the entity's stats block.
                    return entity.stats.health.Value;
                case PlayerIntStatEnum.Mana:
                    return entity.stats.mana.Value;
                case PlayerIntStatEnum.Attack:
                    return entity.stats.attack.Value;
                case PlayerIntStatEnum.Defence:
                    return entity.stats.defence.Value;
                case PlayerIntStatEnum.Magic:
                    return entity.stats.magic.Value;
                case PlayerIntStatEnum.PhysicalResistance:
                    return entity.stats.physicalElementResistance.Value;
                case PlayerIntStatEnum.PhysicalBuff:
                    return entity.stats.physicalElementBuff.Value;
                case PlayerIntStatEnum.MagicalBuff:
                    return entity.stats.magicBuff.Value;
                default:
                    {
                        // Any enum value without a case throws, so a stat added to
                        // PlayerIntStatEnum needs a case here.
                        throw new UnityException("PlayerGetIntStat stat not found, could not get stat value");
                    }
            }
        }

        private void StoreResult(FsmInt fsmInt, int value)
        {
            // The null check lets the action run with no result variable set.
            if (fsmInt != null)
            {
                fsmInt.Value = value;
            }
        }
    }

}
