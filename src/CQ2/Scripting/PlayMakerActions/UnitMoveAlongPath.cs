/*
 * PlayMaker action that walks a quest unit to a path object by way of a behavior tree. OnEnter
 * sets the move speed, adds the NPC mover AI behaviour and registers as a listener. When the
 * unit's behavior tree controller arrives, OnBehaviorTreeController gives the tree the path
 * transform and hooks its end event. When the tree ends, OnBehaviorEnd removes the AI behaviour,
 * gives back player control and finishes. OnEnd and OnCancel despawn the unit and restore control.
 */
using BehaviorDesigner.Runtime;
using HutongGames.PlayMaker;

namespace CQ2.Scripting.PlayMakerActions
{
    [ActionCategory("CatQuest")]
    public class UnitMoveAlongPath : CQFsmStateAction, IBehaviorTreeControllerListener
    {
        [RequiredField]
        [UIHint(UIHint.Variable)]
        [ObjectType(typeof(GameEntityObjectWrapper))]
        public FsmObject unit;
        [RequiredField] 
        public FsmGameObject pathObject;
        [RequiredField]
        public FsmFloat moveSpeed;
        public FsmBool nowait;
        [HideIf("IsNoWait")] 
        public FsmBool removePlayerControl;

        private bool isDespawning;
        /// <summary>
        /// True only between the push in OnEnter and the single pop in RestorePlayerControl.
        /// </summary>
        private bool controlRemoved;

        private int pathIndex;
        /// <summary>
        /// Game entity of the unit, set in OnEnter and used by OnBehaviorEnd; DespawnUnit
        /// overwrites it.
        /// </summary>
        private GameEntity entity;

        public override void Reset()
        {
            unit = null;
            moveSpeed = 2f;
        }

        public override void OnEnter()
        {
            var unitEntity = ScriptingUtils.GetUnitInContext(unit.Name);
            entity = unitEntity.questUnit.entity;
            // This overwrites the base value of the move speed stat, and nothing here puts the old
            // value back.
            entity.stats.moveSpeed.baseValue = moveSpeed.Value;
            
            entity.AddAIBehavior(Contexts.sharedInstance.config.gameConfig.value.npcMoverBehaviour);
            entity.AddBehaviorTreeControllerListener(this);

            // With nowait the state finishes straight away and skips removing control, while the
            // walk itself still proceeds.
            if (nowait.Value)
            {
                Finish();
                return; 
            }

            if (removePlayerControl.Value)
            {
                controlRemoved = true;
                Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Push, InputState.None);
                Contexts.sharedInstance.gameState.CreatePauseCommand(PauseFlags.Half);
            }
        }

        private void OnBehaviorEnd(Behavior behavior)
        {
            // Unhooks first, so a later end of the same tree does not call back into this action.
            entity.behaviorTreeController.value.GetComponent<BehaviorTree>().OnBehaviorEnd -= OnBehaviorEnd;
            if (entity.hasAIBehavior) 
            {
                entity.RemoveAIBehavior();
            }

            RestorePlayerControl();
            
            Finish(); 
        }

        /// <summary>
        /// Gives back the control taken in OnEnter, once: when the path is done, or when the state
        /// ends or is cancelled first.
        /// </summary>
        private void RestorePlayerControl()
        {
            if (!controlRemoved)
                return;
            controlRemoved = false;
            Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Pop, InputState.None);
            Contexts.sharedInstance.gameState.CreateUnpauseCommand();
        }

        public override void OnLoad()
        {
            var unitEntity = ScriptingUtils.GetUnitInContext(unit.Name);
            if (unitEntity.questUnit.entity.hasSpawnCommand)
            {
                // On load, a unit whose spawn is still pending is placed straight at the path
                // target instead of walking there.
                unitEntity.questUnit.entity.spawnCommand.position = pathObject.Value.transform.position;
            }
        }

        public override void OnEnd()
        {
            DespawnUnit();
            RestorePlayerControl();
        }

        public override void OnCancel()
        {
            DespawnUnit();
            RestorePlayerControl();
        }

        private void DespawnUnit()
        {
            var unitEntity = ScriptingUtils.GetUnitInContext(unit.Name);
            if (unitEntity != null)
            {
                entity = unitEntity.questUnit.entity;
                entity.ReplaceDespawnCommand(0f);

                ScriptingUtils.DestroyUnitInContext(unit.Name);
            }
        }
        
        public void OnBehaviorTreeController(GameEntity entity, BehaviorTreeController value)
        {
            // The listener is one-shot: it removes itself before wiring the tree.
            entity.RemoveBehaviorTreeControllerListener(this);
            var behaviourTree = value.GetComponent<BehaviorTree>();

            // With restart off the tree runs once, so OnBehaviorEnd fires when the path is done.
            // The target transform goes in through a tree variable.
            behaviourTree.RestartWhenComplete = false;
            behaviourTree.OnBehaviorEnd += OnBehaviorEnd;
            behaviourTree.SetVariableValue(Constants.Strings.TargetTransform, pathObject.Value.transform);
        }
        
        /// <summary>
        /// Used by the HideIf attribute on removePlayerControl, hiding that field when nowait is
        /// set.
        /// </summary>
        public bool IsNoWait()
        {
            return nowait.Value;
        }
    }
}
