/*
 * PlayMaker action that removes a quest unit, named by the FSM variable, from the scene and from
 * the scripting context. A unit whose spawn command is still pending is despawned at once.
 * Otherwise its model fades out over 0.3 seconds and a DOTween sequence then issues the despawn
 * and finishes. With nowait the state finishes without waiting for the fade. OnLoad despawns with
 * no animation.
 */
using DG.Tweening;
using HutongGames.PlayMaker;

namespace CQ2.Scripting.PlayMakerActions
{
    [ActionCategory("CatQuest")]
    public class UnitDespawnUnit : CQFsmStateAction
    {
        [RequiredField]
        [UIHint(UIHint.Variable)]
        [ObjectType(typeof(GameEntityObjectWrapper))]
        public FsmObject unit;
        public FsmBool nowait;
        
        /// <summary>
        /// Kept so OnCancel can kill a pending fade-out before its callback runs.
        /// </summary>
        private Sequence sequence;

        public override void Reset()
        {
            unit = null;
        }

        public override void OnEnter()
        {
            // The unit's game entity is captured here so the delayed callback can still reach it
            // after the context entry is destroyed at the end of OnEnter.
            var entity = ScriptingUtils.GetUnitInContext(unit.Name).questUnit.entity;
            if (entity.hasSpawnCommand)
            {
                // no fade out animation
                DespawnUnit();
                ScriptingUtils.DestroyUnitInContext(unit.Name);
                Finish();
                return;
            }

            if (entity.unitViewController.value.model != null)
            {
                entity.unitViewController.value.model.FadeOut(0.3f, false);
            }
            
            sequence = DOTween.Sequence()
                .AppendInterval(0.3f)
                .AppendCallback(() =>
                {
                    entity.ReplaceDespawnCommand(0f);
                    Finish();
                });

            if (nowait.Value)
            {
                Finish();
            }
            
            ScriptingUtils.DestroyUnitInContext(unit.Name);
        }

        public override void OnLoad()
        {
            DespawnUnit();
            ScriptingUtils.DestroyUnitInContext(unit.Name);
        }

        public override void OnEnd()
        {
        }

        public override void OnCancel()
        {
            if (sequence != null)
            {
                sequence.Kill();
                sequence = null;
            }
        }
        
        private void DespawnUnit()
        {
            var entity = ScriptingUtils.GetUnitInContext(unit.Name);
            if (entity != null)
            {
                entity.questUnit.entity.ReplaceDespawnCommand(0f);
            }
        }
    }
}
