// Test world for the gameplay tests: the monsters' unit data and models that a gameplay scene holds (art
// blank), heroes spawned as SceneController does, monsters as the spawners do.
using System.Collections.Generic;
using CatQuest.Data;
using UnityEngine;

namespace Tests
{
    static class CombatWorld
    {
        static bool built;
        public static UnitData Slime, Biter, Shooter;
        public static readonly Vector3 P1 = new Vector3(10f, 0f), P2 = new Vector3(11f, 0f);
        static GameConfigData Config => Contexts.sharedInstance.config.gameConfig.value;
        public static UnitData Cat => Config.catUnitData;
        public static UnitData Dog => Config.dogUnitData;

        /// <summary>Starts the game systems as a gameplay scene does, with the scene's monsters and their pools.</summary>
        public static void Build()
        {
            Harness.StartGame();
            if (built) return;
            built = true;
            Slime = Data("SlimeHumanoid", 30, 5, 2f, basicSkin: true);
            Slime.baseGoldDrop = 10;
            Slime.numberGoldOrbsDropped = 1;
            Slime.baseExpDrop = 10;
            Slime.numberExpOrbsDropped = 1;
            // A biter attacks heroes in its range once a second (a slime, without an attack interval, never does).
            Biter = Data("BiterBasic", 30, 5, 2f);
            Biter.attackInterval = 1f;
            Biter.animatorOverrideController = Host.BootScene.UnitAnimator("OnAttackAnimationHit");
            // A shooter fires the config's ranged weapon: one projectile straight at its target.
            Shooter = Data("SlimeShooter", 30, 5, 2f);
            Shooter.isRanged = true;
            Shooter.magic = 5;
            Shooter.attackRange = 3f;
            Shooter.projectileFiringPattern = new ProjectileFiringPattern { type = ProjectileFiringPattern.PatternType.Direct };
            Pool(Slime.prefab, Biter.prefab, Shooter.prefab);
        }

        /// <summary>The scene's own prefabs join the pool service's pools.</summary>
        public static void Pool(params GameObject[] prefabs)
        {
            var pools = (UnityGameObjectPoolService)Contexts.sharedInstance.framework.gameObjectPoolService.value;
            var boot = pools.poolDatas;
            pools.poolDatas = new List<UnityGameObjectPoolService.PoolData>();
            foreach (GameObject prefab in prefabs) pools.poolDatas.Add(new UnityGameObjectPoolService.PoolData { prefab = prefab, initialSize = 0 });
            pools.Initialize();
            pools.poolDatas = boot;
        }

        /// <summary>Both heroes get their units and spawn, as SceneController.Awake does when a scene opens on its own.</summary>
        public static (GameEntity p1, GameEntity p2) SpawnHeroes()
        {
            Build();
            var game = Contexts.sharedInstance.game;
            GameEntity p1 = game.GetEntityWithPlayerId(0), p2 = game.GetEntityWithPlayerId(1);
            if (!p1.hasUnit) {
                p1.AddUnit(Cat);
                p1.isMovable = true;
                p2.AddUnit(Dog);
                p2.isMovable = true;
                p1.AddSpawnCommand(1, P1, Vector2.right, 0f);
                p2.AddSpawnCommand(1, P2, Vector2.left, 0f);
                Harness.Frames(2);
            }
            return (p1, p2);
        }

        /// <summary>A monster as the unit spawners create it.</summary>
        public static GameEntity SpawnMonster(Vector3 position, UnitData data = null)
        {
            Build();
            GameEntity monster = Contexts.sharedInstance.game.CreateMonster(data ?? Slime, 1, position, Vector2.left, 0f);
            Harness.Frames(2);
            return monster;
        }

        /// <summary>A checkpoint of the scene: a trigger circle with the heroes' spawn points.</summary>
        public static CheckpointTrigger Checkpoint(Vector3 position)
        {
            var go = new GameObject("Checkpoint");
            go.SetActive(false);
            go.transform.position = position;
            go.AddComponent<CircleCollider2D>().radius = 1f;
            var checkpoint = go.AddComponent<CheckpointTrigger>();
            checkpoint.p1SpawnPoint = Child(go, "P1").transform;
            checkpoint.p2SpawnPoint = Child(go, "P2").transform;
            checkpoint.p2SpawnPoint.localPosition = Vector3.right;
            go.SetActive(true);
            return checkpoint;
        }

        static UnitData Data(string name, int health, int attack, float moveSpeed, bool basicSkin = false)
        {
            var data = ScriptableObject.CreateInstance<UnitData>();
            data.name = name;
            data.health = health;
            data.attack = attack;
            data.mana = 10;
            data.moveSpeed = moveSpeed;
            data.rollDistance = 3f;
            data.hitboxSize = 0.5f;
            data.clickboxRadius = 0.5f;
            data.moverSize = 0.3f;
            data.sensorRadius = 3f;
            data.aggroRadius = 4f;
            data.attackRange = 1f;
            data.prefab = Host.BootScene.UnitModel(name, basicSkin);
            if (basicSkin) {
                var skin = ScriptableObject.CreateInstance<UnitSkinData_Basic>();
                skin.bodyFront = skin.bodyBack = Sprite.Create(new Texture2D(8, 8), new Rect(0, 0, 8, 8), Vector2.zero);
                data.skin = skin;
            }
            data.overrideAnimator = true;
            data.animatorOverrideController = Host.BootScene.UnitAnimator();
            data.onAttackHitSFX = data.onGetHitSFX = data.onGetKilledSFX = ScriptableObject.CreateInstance<SoundData>();
            return data;
        }

        static GameObject Child(GameObject parent, string name)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent.transform, false);
            return go;
        }
    }
}
