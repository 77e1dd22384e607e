// Test world for the gameplay tests: the unit prefabs, pools and unit data that a gameplay scene and
// the config asset hold (art blank), heroes spawned as SceneController does, monsters as the spawners do.
using System;
using System.Collections.Generic;
using System.Reflection;
using CatQuest.Data;
using Gardaro.Core;
using UnityEngine;

namespace Tests
{
    static class CombatWorld
    {
        static bool built;
        static GameObject vfxPrefab;
        public static UnitData Cat, Dog, Slime, Shooter;
        public static readonly Vector3 P1 = new Vector3(10f, 0f), P2 = new Vector3(11f, 0f);

        /// <summary>Starts the game systems and puts the world's prefabs, pools and data in the config and pool service.</summary>
        public static void Build()
        {
            Harness.Boot();
            if (built) return;
            built = true;
            GameConfigData config = Contexts.sharedInstance.config.gameConfig.value;
            config.prefabs.unitViewController = UnitViewPrefab();
            config.weaponSettings.logicalMeleeWeapon ??= ScriptableObject.CreateInstance<SimpleMeleeWeaponItemData>();
            config.weaponSettings.logicalRangedWeapon ??= ScriptableObject.CreateInstance<SimpleRangedWeaponItemData>();
            vfxPrefab = Prefab<VFX>("VFX");
            var vfxAnimator = new RuntimeAnimatorController();
            vfxAnimator.AddState("Idle");
            vfxAnimator.AddState("Play", Clip(0.2f), ScriptableObject.CreateInstance<VFXActiveAnimatorStateBehaviour>());
            vfxAnimator.AddTransition("Play", "Play");
            vfxPrefab.GetComponent<VFX>().animator.runtimeAnimatorController = vfxAnimator;
            Blanks(config, 3);
            var skins = config.skins;
            // Each area's gold orbs have a look of their own (art blank).
            skins.grasslandGold = GoldSkin();
            skins.desertGold = GoldSkin();
            skins.dungeonGold = GoldSkin();
            skins.grasslandExp = skins.desertExp = skins.dungeonExp = ScriptableObject.CreateInstance<SkinData_CollectibleExp>();
            config.catUnitData = Cat = Data("Cat", 100, 20, 5f);
            config.dogUnitData = Dog = Data("Dog", 100, 20, 5f);
            Slime = Data("SlimeHumanoid", 30, 5, 2f, basicSkin: true);
            Slime.baseGoldDrop = 10;
            Slime.numberGoldOrbsDropped = 1;
            Slime.baseExpDrop = 10;
            Slime.numberExpOrbsDropped = 1;
            Slime.attackInterval = 1f;
            Slime.animatorOverrideController = UnitAnimator("OnAttackAnimationHit");
            // A shooter fires the config's ranged weapon: one projectile straight at its target.
            Shooter = Data("SlimeShooter", 30, 5, 2f);
            Shooter.isRanged = true;
            Shooter.magic = 5;
            Shooter.attackRange = 3f;
            Shooter.projectileFiringPattern = new ProjectileFiringPattern { type = ProjectileFiringPattern.PatternType.Direct };
            var launch = config.weaponSettings.logicalRangedWeapon.projectileLaunchParams ??= new ProjectileLaunchParams();
            launch.projectileSkinData = ScriptableObject.CreateInstance<ProjectileSkinData_Basic>();
            Blanks(launch.projectileSkinData, 0);
            launch.projectileMotionData = ScriptableObject.CreateInstance<ProjectileMotionData>();
            launch.projectileMotionData.motionPhases = new[] { new CatQuest.Projectiles.MotionPhase { driver = CatQuest.Projectiles.MotionDriverType.Guidance, speed = 10f, maxSpeed = 10f } };

            config.prefabs.tracker = Prefab<TargetTrackerViewController>("Tracker");
            config.prefabs.combatText = Prefab<CombatTextBehaviour>("CombatText");
            config.prefabs.attackTell = Prefab<AttackTell>("AttackTell");
            config.prefabs.gold = Orb("Gold", Collectible.CollectibleType.GOLD);
            config.prefabs.exp = Orb("Exp", Collectible.CollectibleType.EXP);
            config.prefabs.worldButton = Prefab<WorldUIButtonViewController>("WorldButton");
            config.prefabs.reviveBar = Prefab<WorldUIReviveBarViewController>("ReviveBar");
            config.prefabs.healthBar = Prefab<WorldUIHealthBarViewControllerV2>("HealthBar");
            var healthBar = config.prefabs.healthBar.GetComponent<WorldUIHealthBarViewControllerV2>();
            var digits = new Sprite[10];
            for (int i = 0; i < 10; i++) digits[i] = Sprite.Create(new Texture2D(8, 8), new Rect(0, 0, 8, 8), Vector2.zero);
            Set(healthBar, "digits", digits);
            Set(healthBar, "levelNumber", Array.ConvertAll(new int[4], i => Child(healthBar.gameObject, "Digit").AddComponent<UnityEngine.UI.Image>()));
            Set(healthBar, "layoutElements", Array.ConvertAll(new int[4], i => Child(healthBar.gameObject, "Layout").AddComponent<UnityEngine.UI.LayoutElement>()));
            config.prefabs.playerArrow = Prefab<WorldUIPlayerArrrowViewController>("PlayerArrow");
            config.prefabs.reviveCircle = Prefab<WorldUIReviveCircleViewController>("ReviveCircle");
            var reviveCircle = config.prefabs.reviveCircle.GetComponent<WorldUIReviveCircleViewController>();
            Set(reviveCircle, "reviveCircleIn", new AnimationClip { name = "ReviveCircleIn", length = 0.3f });
            Set(reviveCircle, "reviveCircleOut", new AnimationClip { name = "ReviveCircleOut", length = 0.3f });
            config.prefabs.fullscreenImagePanelPrefab = Prefab<FullscreenImagePanel>("FullscreenImagePanel");
            InventoryConfig.Instance.inventoryViewControllerPrefab = Prefab<InventoryViewControllerV2>("Inventory");
            InventoryConfig.Instance.upgradePanelViewControllerPrefab = Prefab<UpgradePanelViewControllerV2>("UpgradePanel");

            var pools = (UnityGameObjectPoolService)Contexts.sharedInstance.framework.gameObjectPoolService.value;
            pools.poolDatas = new List<UnityGameObjectPoolService.PoolData>();
            var prefabs = config.prefabs;
            foreach (GameObject prefab in new[] { prefabs.unitViewController, Cat.prefab, Dog.prefab, Slime.prefab, Shooter.prefab, prefabs.combatText,
                prefabs.attackTell, vfxPrefab, prefabs.gold, prefabs.exp, prefabs.worldButton, prefabs.reviveBar, prefabs.healthBar, prefabs.playerArrow, prefabs.reviveCircle })
                pools.poolDatas.Add(new UnityGameObjectPoolService.PoolData { prefab = prefab, initialSize = 0 });
            foreach (GameObject prefab in new[] { prefabs.tracker, Prefab<WorldUIQuestObjectiveViewController>("QuestObjective"),
                ProjectilePrefab(), Prefab<ProjectileView>("ProjectileView") })
                pools.poolDatas.Add(new UnityGameObjectPoolService.PoolData { prefab = prefab, initialSize = 0, indexByType = true });
            pools.Initialize();
            Fill(Contexts.sharedInstance.gUI.gUIBase.value, 6);
            Contexts.sharedInstance.gUI.gUIBase.value.panelCollection.blackMask.gameObject.AddComponent<Canvas>();
            Fill(Contexts.sharedInstance.gUI.worldUIViewController.value, 6);
            var healthBarCanvas = (Canvas)typeof(WorldUIViewController).GetField("healthBarCanvas", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Contexts.sharedInstance.gUI.worldUIViewController.value);
            healthBarCanvas.worldCamera = Contexts.sharedInstance.gUI.gUIBase.value.UICamera;
            Harness.StartGame();
        }

        /// <summary>
        /// The GUI scene objects that the boot scene leaves out: each unset reference of a game script
        /// gets a blank child holding the asked component (art blank), filled in the same way, as the
        /// GUI prefab holds them.
        /// </summary>
        static void Fill(Component c, int depth)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = c.GetType(); t != null && t.Assembly == typeof(Bootstrap).Assembly; t = t.BaseType) {
                foreach (FieldInfo f in t.GetFields(flags)) {
                    if (f.IsNotSerialized || (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)) continue;
                    Type ft = f.FieldType;
                    if (f.GetValue(c) is UnityEngine.Object o && o != null) {
                        if (depth > 0 && o is Component sub && sub.gameObject != c.gameObject && sub.transform.IsChildOf(c.transform) && ft.Assembly == typeof(Bootstrap).Assembly) Fill(sub, depth - 1);
                        continue;
                    }
                    if (ft == typeof(GameObject)) { f.SetValue(c, Child(c.gameObject, f.Name)); continue; }
                    // GUIBase instantiates these from their prefabs when unset.
                    if (!typeof(Component).IsAssignableFrom(ft) || ft.IsAbstract || c is GUIBase && f.Name.EndsWith("Panel", StringComparison.Ordinal) | ft == typeof(InventoryViewControllerV2) | ft == typeof(UpgradePanelViewControllerV2)) continue;
                    GameObject go = Child(c.gameObject, f.Name);
                    go.SetActive(false);
                    if (c.GetComponent<RectTransform>() != null || typeof(RectTransform).IsAssignableFrom(ft) || ft.Namespace == "UnityEngine.UI" || ft.Namespace == "TMPro") go.AddComponent<RectTransform>();
                    Component added = ft == typeof(Transform) ? go.transform : go.GetComponent(ft) ?? go.AddComponent(ft);
                    f.SetValue(c, added);
                    if (ft.Assembly == typeof(Bootstrap).Assembly) JsonUtility.FromJsonOverwrite(JsonUtility.ToJson(added), added);
                    if (depth > 0 && ft.Assembly == typeof(Bootstrap).Assembly) Fill(added, depth - 1);
                    go.SetActive(true);
                }
            }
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
            // Heroes spawned earlier by another test world take this world's unit sheets and animator states.
            foreach (GameEntity hero in new[] { p1, p2 }) {
                UnitData data = hero.playerCharacter.value == PlayerCharacter.Cat ? Cat : Dog;
                if (hero.unit.data == data) continue;
                hero.ReplaceUnit(data);
                var config = Contexts.sharedInstance.config.gameConfig.value;
                hero.ReplaceAttackRange(config.normalWeaponAttackRange);
                hero.ReplaceChargeRange(config.normalWeaponChargeRange);
                hero.unitViewController.value.model.animator.runtimeAnimatorController = data.animatorOverrideController;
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

        /// <summary>The config's sounds, effects and shakes as blank assets (the config asset holds them all).</summary>
        static void Blanks(object target, int depth)
        {
            foreach (FieldInfo f in target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)) {
                Type ft = f.FieldType;
                if (ft == typeof(SoundData) || ft == typeof(VFXData) || ft == typeof(CombatTextAnimation) || ft == typeof(ColorConfigData) || ft == typeof(ColorData)) {
                    if (f.GetValue(target) as UnityEngine.Object != null) continue;
                    var blank = ScriptableObject.CreateInstance(ft == typeof(CombatTextAnimation) ? typeof(DamageTextAnimation) : ft);
                    JsonUtility.FromJsonOverwrite(JsonUtility.ToJson(blank), blank);
                    if (blank is VFXData vfx) vfx.prefab = vfxPrefab;
                    f.SetValue(target, blank);
                } else if (depth > 0 && ft.IsClass && ft.Assembly == typeof(Bootstrap).Assembly && !typeof(UnityEngine.Object).IsAssignableFrom(ft) && f.GetValue(target) is object nested) {
                    Blanks(nested, depth - 1);
                }
            }
        }

        static GameObject Prefab<T>(string name) where T : Component
        {
            GameObject prefab = GameObject.CreatePrefab(name);
            if (typeof(T).Name.Contains("UI") || typeof(T).Name.Contains("Panel") || typeof(T).Name.Contains("Text") || typeof(T).Name.Contains("Tracker")) prefab.AddComponent<RectTransform>();
            T component = prefab.AddComponent<T>();
            JsonUtility.FromJsonOverwrite(JsonUtility.ToJson(component), component);
            Fill(component, 6);
            return prefab;
        }

        /// <summary>A gold or exp orb: trigger collider, idle and collect clips; the collect clip's event collects it.</summary>
        static GameObject Orb(string name, Collectible.CollectibleType type)
        {
            GameObject prefab = GameObject.CreatePrefab(name);
            prefab.layer = Constants.Layer.Collectible;
            var collider = prefab.AddComponent<CircleCollider2D>();
            collider.radius = 0.3f;
            collider.isTrigger = true;
            var animation = prefab.AddComponent<Animation>();
            string key = type == Collectible.CollectibleType.GOLD ? "gold" : "exp";
            animation.AddClip(new AnimationClip { length = 1f }, key);
            animation.AddClip(Clip(0.2f, "OnCollect", 0.1f), key + "_collect");
            var collectible = prefab.AddComponent<Collectible>();
            collectible.type = type;
            Set(collectible, "animation", animation);
            Fill(collectible, 2);
            prefab.AddComponent<CollectibleAnimationEventHandler>().collectible = collectible;
            return prefab;
        }

        static SkinData_CollectibleGold GoldSkin()
        {
            var skin = ScriptableObject.CreateInstance<SkinData_CollectibleGold>();
            skin.gold = Sprite.Create(new Texture2D(8, 8), new Rect(0, 0, 8, 8), Vector2.zero);
            return skin;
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
            data.moverSize = 0.3f;
            data.sensorRadius = 3f;
            data.aggroRadius = 4f;
            data.attackRange = 1f;
            data.prefab = ModelPrefab(name, basicSkin);
            if (basicSkin) {
                var skin = ScriptableObject.CreateInstance<UnitSkinData_Basic>();
                skin.bodyFront = skin.bodyBack = Sprite.Create(new Texture2D(8, 8), new Rect(0, 0, 8, 8), Vector2.zero);
                data.skin = skin;
            }
            data.overrideAnimator = true;
            data.animatorOverrideController = UnitAnimator();
            Blanks(data, 0);
            return data;
        }

        /// <summary>
        /// The unit animator: Idle (default), Run, and the states whose behaviours run the game's rules.
        /// A hero's attack clip swings by its event; a monster's marks the hit that its state swings at.
        /// </summary>
        static RuntimeAnimatorController UnitAnimator(string attackEvent = "OnWeaponSwing")
        {
            var controller = new RuntimeAnimatorController();
            controller.AddState("Idle");
            controller.AddState("Attack", Clip(0.3f, attackEvent, 0.1f), ScriptableObject.CreateInstance<UnitAttackAnimatorStateBehaviour>());
            controller.AddState("Roll", Clip(0.3f), ScriptableObject.CreateInstance<UnitRollAnimatorStateBehaviour>());
            controller.AddState("Hit", Clip(0.2f), ScriptableObject.CreateInstance<UnitHitAnimatorStateBehaviour>());
            controller.AddState("Die", Clip(0.3f), ScriptableObject.CreateInstance<UnitDieAnimatorStateBehaviour>());
            controller.AddState("Swap", Clip(0.3f, "AnimationEvent_OnTeleportOutEnd", 0.1f), ScriptableObject.CreateInstance<UnitSwapAnimatorStateBehaviour>());
            controller.AddState("Wake", Clip(0.3f, "AnimationEvent_OnWakeAnimEnd", 0.25f), ScriptableObject.CreateInstance<UnitWakeAnimatorStateBehaviour>());
            controller.AddTransition("IsRolling", "Roll");
            controller.AddTransition("IsAttacking", "Attack");
            controller.AddTransition("Attack", "Attack");
            controller.AddTransition("Hit", "Hit");
            controller.AddTransition("Die", "Die");
            controller.AddTransition("Swap", "Swap");
            controller.AddTransition("Wake", "Wake");
            return controller;
        }

        static AnimationClip Clip(float length, string evt = null, float time = 0f)
        {
            var clip = new AnimationClip { length = length };
            if (evt != null) clip.AddEvent(new AnimationEvent { functionName = evt, time = time, intParameter = 1 });
            return clip;
        }

        static GameObject ModelPrefab(string name, bool basicSkin)
        {
            GameObject prefab = GameObject.CreatePrefab(name);
            var unit = prefab.AddComponent<Unit>();
            unit.container = prefab;
            unit.containerTransform = prefab.transform;
            unit.animator = prefab.AddComponent<Animator>();
            unit.skin = basicSkin ? prefab.AddComponent<UnitSkin_Basic>() : prefab.AddComponent<UnitSkin>();
            if (basicSkin) Fill(unit.skin, 0);
            unit.bodyRenderers = new SpriteRenderer[0];
            unit.tinter = prefab.AddComponent<SpriteRendererTinter>();
            Set(unit.tinter, "renderers", new SpriteRenderer[0]);
            unit.frontLaunchPoint = unit.backLaunchPoint = prefab.transform;
            unit.animationEventHandler = prefab.AddComponent<UnitAnimationEventHandler>();
            return prefab;
        }

        /// <summary>A projectile: its body and trigger circle on the one object, which the controller moves.</summary>
        static GameObject ProjectilePrefab()
        {
            GameObject prefab = GameObject.CreatePrefab("Projectile");
            var controller = prefab.AddComponent<ProjectileViewController>();
            controller.rb = prefab.AddComponent<Rigidbody2D>();
            controller.collider = prefab.AddComponent<CircleCollider2D>();
            controller.collider.radius = 0.2f;
            controller.collider.isTrigger = true;
            return prefab;
        }

        /// <summary>A unit's view: body and mover, hitbox, clickbox, collector and its combat and aggro sensors.</summary>
        internal static GameObject UnitViewPrefab()
        {
            GameObject prefab = GameObject.CreatePrefab("UnitViewController");
            var view = prefab.AddComponent<UnitViewController>();
            view.transform = prefab.transform;
            view.rb = prefab.AddComponent<Rigidbody2D>();
            view.rbCollider = prefab.AddComponent<CircleCollider2D>();
            view.hitbox = Child(prefab, "Hitbox").AddComponent<CircleCollider2D>();
            GameObject clickboxContainer = Child(prefab, "ClickboxContainer");
            Set(view, "clickboxContainer", clickboxContainer.transform);
            view.clickbox = Child(clickboxContainer, "Clickbox").AddComponent<SphereCollider>();
            GameObject collector = Child(prefab, "Collector");
            collector.layer = Constants.Layer.Collector;
            view.collectorBox = collector.AddComponent<CircleCollider2D>();
            view.collectorBox.radius = 2.5f;
            view.collectorBox.isTrigger = view.hitbox.isTrigger = true;
            view.combatSensor = Sensor<CombatSensor>(prefab, "CombatSensor", out GameTrigger combatTrigger);
            view.combatSensor.trigger = combatTrigger;
            Set(Sensor<AggroSensor>(prefab, "AggroSensor", out GameTrigger aggroTrigger), "trigger", aggroTrigger);
            Set(view, "aggroSensor", prefab.GetComponentInChildren<AggroSensor>(true));
            return prefab;
        }

        static T Sensor<T>(GameObject parent, string name, out GameTrigger trigger) where T : Component
        {
            GameObject go = Child(parent, name);
            go.AddComponent<CircleCollider2D>();
            trigger = go.AddComponent<GameTrigger>();
            return go.AddComponent<T>();
        }

        static GameObject Child(GameObject parent, string name)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent.transform, false);
            return go;
        }

        static void Set(object target, string field, object value) => Host.BootScene.Set(target, field, value);
    }
}
