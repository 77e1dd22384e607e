// The start: the config's behaviour trees, as their asset files hold them: graphs of the game's own tasks
// and the stand-in's composites, with named variables.
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using CQ2.Code.BehaviourTree;
using CQ2.Code.BehaviourTree.Pathfinding;

namespace Host
{
    static partial class BootScene
    {
        /// <summary>A tree asset holding its graph.</summary>
        static ExternalBehaviorTree Tree(string name, Task root)
        {
            var tree = Asset<ExternalBehaviorTree>(name);
            tree.Root = root;
            return tree;
        }

        /// <summary>The tree's unit, set by its controller.</summary>
        static SharedGameEntity Self => new SharedGameEntity { Name = Constants.Strings.GameEntity };

        /// <summary>
        /// Touch input: with an attack target, walks to it and attacks it from attack range; else with a
        /// move target, walks there; else stands. Losing a target stops the walk to it.
        /// </summary>
        static Task PlayerTree()
        {
            var target = new SharedTransform { Name = "AttackTarget" };
            var range = new SharedFloat { Name = Constants.Strings.AttackRange };
            var move = new SharedTransform { Name = "MoveTarget" };
            return new Selector { Children = {
                new Sequence { abortType = AbortType.Both, Children = {
                    new Player1HasAttackTarget { entity = Self },
                    new GetPlayer1AttackTarget { entity = Self, storeIn = target },
                    new GetAttackRange { entity = Self, storeIn = range },
                    new Selector { Children = {
                        new Sequence { abortType = AbortType.LowerPriority, Children = {
                            new IsTargetWithinDistance { entity = Self, targetTransform = target, distance = range },
                            new PlayerAttack { entity = Self, targetTransform = target } } },
                        new EntityMoveTo { entity = Self, useTargetTransform = true, targetTransform = target } } } } },
                new Sequence { abortType = AbortType.Both, Children = {
                    new Player1HasMoveTarget { entity = Self },
                    new GetPlayer1MoveTarget { entity = Self, storeIn = move },
                    new EntityMoveTo { entity = Self, useTargetTransform = true, targetTransform = move } } },
                new EntityStopMove { entity = Self } } };
        }

        /// <summary>
        /// In combat mode, targets the nearest unit in its sensor and attacks it when its burst allows;
        /// otherwise follows the human hero (player 1) from two units off, and stands within one unit of it.
        /// </summary>
        static Task CompanionTree()
        {
            var target = new SharedGameEntity { Name = "Target" };
            var human = new SharedGameEntity { Name = "Player1" };
            var sensor = new EntityUnitsWithinSensor { entity = Self };
            return new Selector { Children = {
                new Sequence { abortType = AbortType.LowerPriority, Children = {
                    new CompanionIsInCombatMode { entity = Self },
                    sensor,
                    new EntityPickNearestUnit { entity = Self, task = sensor, storeIn = target },
                    new CompanionSetTarget { entity = Self, targetEntity = target },
                    new CompanionCanAttack { entity = Self },
                    new CompanionAttack { entity = Self, targetEntity = target } } },
                new Sequence { abortType = AbortType.LowerPriority, Children = {
                    new IsPlayerWithinDistance { entity = Self, distance = 1f },
                    new EntityStopMove { entity = Self } } },
                new Sequence { Children = {
                    new GetPlayer1Entity { storeIn = human },
                    new EntityMoveTowards { entity = Self, targetEntity = human, followDistance = 2f } } } } };
        }

        /// <summary>
        /// Senses player 1 within the sensor radius; in attack range and past the attack interval, faces and
        /// attacks it, else moves towards it.
        /// </summary>
        static Task MonsterTree()
        {
            var player = new SharedGameEntity { Name = "Player1" };
            var radius = new SharedFloat { Name = Constants.Strings.SensorRadius };
            var range = new SharedFloat { Name = Constants.Strings.AttackRange };
            var interval = new SharedFloat { Name = "AttackInterval" };
            var last = new SharedFloat { Name = "LastAttackTime" };
            return new Sequence { Children = {
                new GetPlayer1Entity { storeIn = player },
                new GetSensorRadius { entity = Self, storeIn = radius },
                new SensePlayer1 { entity = Self, sensorRadius = radius },
                new GetAttackRange { entity = Self, storeIn = range },
                new GetAttackInterval { entity = Self, storeIn = interval },
                new Selector { Children = {
                    new Sequence { abortType = AbortType.Both, Children = {
                        new EntityIsTargetWithinDistance { entity = Self, targetEntity = player, distance = range },
                        new MonsterCanAttack { entity = Self, attackInterval = interval, lastAttackTime = last },
                        new EntityLookAt { entity = Self, targetEntity = player },
                        new EntityAttack { entity = Self, targetEntity = player, lastAttackTime = last } } },
                    new EntityMoveTowards { entity = Self, targetEntity = player, followDistance = range } } } } };
        }

        /// <summary>Moves the unit to the TargetTransform that a scripted move sets, then ends.</summary>
        static Task NPCMoverTree() =>
            new EntityMoveTo { entity = Self, useTargetTransform = true, targetTransform = new SharedTransform { Name = Constants.Strings.TargetTransform } };
    }
}
