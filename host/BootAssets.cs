// The start: the assets that the boot scene's config, GUI base and pool service reference (art blank).
using System;
using System.Collections.Generic;
using System.Reflection;
using CatQuest.Data;
using CatQuest.Projectiles;
using Gardaro.Core;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    static partial class BootScene
    {
        static GameObject vfxPrefab;

        /// <summary>
        /// The config asset's prefabs, skins, logical weapons, hero unit data, and its sounds, effects and
        /// text animations as blank assets; InventoryConfig's panel prefabs; each database spell's effect.
        /// </summary>
        static void ConfigAssets(GameConfigData config)
        {
            vfxPrefab = Prefab<VFX>("VFX");
            var vfxAnimator = new RuntimeAnimatorController();
            vfxAnimator.AddState("Idle");
            vfxAnimator.AddState("Play", Clip(0.2f), ScriptableObject.CreateInstance<VFXActiveAnimatorStateBehaviour>());
            vfxAnimator.AddTransition("Play", "Play");
            vfxPrefab.GetComponent<VFX>().animator.runtimeAnimatorController = vfxAnimator;
            Blanks(config, 3);

            GameConfigData.Prefabs prefabs = config.prefabs;
            prefabs.unitViewController = UnitViewPrefab();
            prefabs.spellViewController = Prefab<SpellViewController>("SpellViewController");
            prefabs.caveChest = ChestPrefab();
            prefabs.spikeTrap = SpikeTrapPrefab();
            prefabs.gold = Orb("Gold", Collectible.CollectibleType.GOLD);
            prefabs.exp = Orb("Exp", Collectible.CollectibleType.EXP);
            prefabs.worldButton = Prefab<WorldUIButtonViewController>("WorldButton");
            prefabs.reviveBar = Prefab<WorldUIReviveBarViewController>("ReviveBar");
            prefabs.healthBar = Prefab<WorldUIHealthBarViewControllerV2>("HealthBar");
            var healthBar = prefabs.healthBar.GetComponent<WorldUIHealthBarViewControllerV2>();
            Set(healthBar, "digits", Array.ConvertAll(new int[10], i => BlankSprite()));
            GameObject[] digits = Array.ConvertAll(new int[4], i => UIChild(healthBar.gameObject, "Digit"));
            Set(healthBar, "levelNumber", Array.ConvertAll(digits, d => d.AddComponent<Image>()));
            Set(healthBar, "layoutElements", Array.ConvertAll(digits, d => d.AddComponent<LayoutElement>()));
            prefabs.playerArrow = Prefab<WorldUIPlayerArrrowViewController>("PlayerArrow");
            prefabs.reviveCircle = Prefab<WorldUIReviveCircleViewController>("ReviveCircle");
            var reviveCircle = prefabs.reviveCircle.GetComponent<WorldUIReviveCircleViewController>();
            Set(reviveCircle, "reviveCircleIn", new AnimationClip { name = "ReviveCircleIn", length = 0.3f });
            Set(reviveCircle, "reviveCircleOut", new AnimationClip { name = "ReviveCircleOut", length = 0.3f });
            prefabs.attackTell = Prefab<AttackTell>("AttackTell");
            prefabs.combatText = Prefab<CombatTextBehaviour>("CombatText");
            prefabs.tracker = Prefab<TargetTrackerViewController>("Tracker");
            prefabs.fullscreenImagePanelPrefab = Prefab<FullscreenImagePanel>("FullscreenImagePanel");
            InventoryConfig.Instance.inventoryViewControllerPrefab = InventoryPrefab();
            InventoryConfig.Instance.upgradePanelViewControllerPrefab = UpgradePanelPrefab();
            Blanks(InventoryConfig.Instance, 0);

            GameConfigData.Skins skins = config.skins;
            skins.grasslandGold = GoldSkin();
            skins.desertGold = GoldSkin();
            skins.dungeonGold = GoldSkin();
            skins.grasslandExp = skins.desertExp = skins.dungeonExp = Asset<SkinData_CollectibleExp>("Exp");
            skins.grasslandChestboxSkin = skins.grasslandNormalChestSkin = skins.grasslandGoldChestSkin = Asset<ChestSkinData>("GrasslandChest");
            skins.desertChestboxSkin = skins.desertNormalChestSkin = skins.desertGoldChestSkin = Asset<ChestSkinData>("DesertChest");

            // The logical ranged weapon fires one projectile at a time, guided to its target.
            config.weaponSettings.logicalMeleeWeapon = Asset<SimpleMeleeWeaponItemData>("LogicalMeleeWeapon");
            var ranged = Asset<SimpleRangedWeaponItemData>("LogicalRangedWeapon");
            ProjectileLaunchParams launch = ranged.projectileLaunchParams ??= new ProjectileLaunchParams();
            launch.projectileSkinData = Asset<ProjectileSkinData_Basic>("Projectile");
            Blanks(launch.projectileSkinData, 0);
            launch.projectileMotionData = Asset<ProjectileMotionData>("Projectile");
            launch.projectileMotionData.motionPhases = new[] { new MotionPhase { driver = MotionDriverType.Guidance, speed = 10f, maxSpeed = 10f } };
            config.weaponSettings.logicalRangedWeapon = ranged;
            // A hero's worn weapon swaps in the same logical weapons, and animators with the heroes' states.
            GameConfigData.EquipmentAnimation equipment = config.equipmentAnimation;
            equipment.meleeData = (SimpleMeleeWeaponItemData)config.weaponSettings.logicalMeleeWeapon;
            equipment.rangedData = ranged;
            equipment.meleeAnimatorController = equipment.rangedAnimatorController = equipment.longWeaponMeleeAnimatorController = UnitAnimator();

            config.catUnitData = HeroData("CatUnitData");
            config.dogUnitData = HeroData("DogUnitData");
            foreach (SpellData spell in SpellDatabase.Instance.entries) spell.vfx = SpellEffect(spell.name);
            Turret(config.globalTurretSettings.ruinsTurretSettings, "Ruins");
            Turret(config.globalTurretSettings.tombTurretSettings, "Tomb");
        }

        /// <summary>A spell's effect: its area (a trigger circle), and from Inactive the Play trigger into a cast state whose clip casts and hits.</summary>
        static VFXData SpellEffect(string name)
        {
            GameObject prefab = GameObject.CreatePrefab(name + "VFX");
            var vfx = Add<VFX>(prefab);
            vfx.animationEventHandler = prefab.AddComponent<SpellAnimationEventHandler>();
            var area = prefab.AddComponent<CircleCollider2D>();
            area.radius = 2f;
            area.isTrigger = true;
            vfx.spellCollider = area;
            vfx.animator = prefab.AddComponent<Animator>();
            RuntimeAnimatorController controller = vfx.animator.runtimeAnimatorController = new RuntimeAnimatorController();
            controller.AddState("Inactive");
            controller.AddState("Cast", Clip(0.5f, ("SpellCast", 0.1f), ("SpellCastHit", 0.2f)), ScriptableObject.CreateInstance<VFXActiveAnimatorStateBehaviour>());
            controller.AddTransition("Play", "Cast");
            var data = Asset<VFXData>(prefab.name);
            data.prefab = prefab;
            return data;
        }

        /// <summary>The pool service's pools: the config's pooled prefabs, the heroes' models, the spells' effects, the turrets, and the views the game asks for by type.</summary>
        static List<UnityGameObjectPoolService.PoolData> PoolList(GameConfigData config)
        {
            var pools = new List<UnityGameObjectPoolService.PoolData>();
            GameConfigData.Prefabs p = config.prefabs;
            foreach (GameObject prefab in new[] { p.unitViewController, config.catUnitData.prefab, config.dogUnitData.prefab, p.spellViewController, p.caveChest, p.spikeTrap,
                p.combatText, p.attackTell, vfxPrefab, p.gold, p.exp, p.worldButton, p.reviveBar, p.healthBar, p.playerArrow, p.reviveCircle,
                config.globalTurretSettings.ruinsTurretSettings.prefab, config.globalTurretSettings.tombTurretSettings.prefab })
                pools.Add(new UnityGameObjectPoolService.PoolData { prefab = prefab, initialSize = 0 });
            foreach (SpellData spell in SpellDatabase.Instance.entries)
                pools.Add(new UnityGameObjectPoolService.PoolData { prefab = spell.vfx.prefab, initialSize = 0 });
            foreach (GameObject prefab in new[] { p.tracker, Prefab<WorldUIQuestObjectiveViewController>("QuestObjective"), ProjectilePrefab(), Prefab<ProjectileView>("ProjectileView") })
                pools.Add(new UnityGameObjectPoolService.PoolData { prefab = prefab, initialSize = 0, indexByType = true });
            return pools;
        }

        /// <summary>
        /// A turret type's prefab (its view with launch point, sorting group, visibility, and an animator) and
        /// its shot: a projectile straight to the turret's aim point at the turret's speed (its blank effect
        /// and sound come with the config's).
        /// </summary>
        static void Turret(TurretTrapSettings turret, string name)
        {
            turret.prefab = Prefab<TurretViewController>(name + "Turret");
            turret.prefab.AddComponent<Animator>();
            ProjectileLaunchParams launch = turret.projectileLaunchParams;
            launch.projectileSkinData = Asset<ProjectileSkinData_Basic>(name + "Shot");
            Blanks(launch.projectileSkinData, 0);
            launch.projectileMotionData = Asset<ProjectileMotionData>(name + "Shot");
            launch.projectileMotionData.motionPhases = new[] { new MotionPhase { driver = MotionDriverType.Guidance, maxSpeed = 20f } };
        }

        /// <summary>A hero's unit data (Resources) with its model and animator.</summary>
        static UnitData HeroData(string path)
        {
            UnitData data = AsRead(Resources.Load<UnitData>(path));
            data.prefab = UnitModel(path.Replace("UnitData", ""));
            data.animatorOverrideController = UnitAnimator();
            Blanks(data, 0);
            return data;
        }

        /// <summary>A unit's model: container, animator, skin, tinter, launch points and animation event handler.</summary>
        internal static GameObject UnitModel(string name, bool basicSkin = false)
        {
            GameObject prefab = GameObject.CreatePrefab(name);
            var unit = prefab.AddComponent<Unit>();
            unit.container = prefab;
            unit.containerTransform = prefab.transform;
            unit.animator = prefab.AddComponent<Animator>();
            unit.skin = basicSkin ? prefab.AddComponent<UnitSkin_Basic>() : prefab.AddComponent<UnitSkin>();
            if (basicSkin) Fill(unit.skin, 1);
            unit.bodyRenderers = new SpriteRenderer[0];
            unit.tinter = prefab.AddComponent<SpriteRendererTinter>();
            Set(unit.tinter, "renderers", new SpriteRenderer[0]);
            unit.frontLaunchPoint = unit.backLaunchPoint = prefab.transform;
            unit.animationEventHandler = prefab.AddComponent<UnitAnimationEventHandler>();
            return prefab;
        }

        /// <summary>
        /// The unit animator: Idle (default), and the states whose behaviours run the game's rules. The
        /// combo's three attack states, Attack, Attack2 and Attack3, each lead to the next at its end while
        /// IsAttacking holds. A hero's attack clips swing by their event, which carries the swing's number; a
        /// monster's marks the hit that its state swings at.
        /// </summary>
        internal static RuntimeAnimatorController UnitAnimator(string attackEvent = "OnWeaponSwing")
        {
            var controller = new RuntimeAnimatorController();
            controller.AddState("Idle");
            foreach (int swing in new[] { 1, 2, 3 }) {
                AnimationClip clip = Clip(0.3f, (attackEvent, 0.1f));
                clip.events[0].intParameter = swing;
                controller.AddState(swing == 1 ? "Attack" : "Attack" + swing, clip, ScriptableObject.CreateInstance<UnitAttackAnimatorStateBehaviour>());
            }
            controller.AddState("Roll", Clip(0.3f), ScriptableObject.CreateInstance<UnitRollAnimatorStateBehaviour>());
            controller.AddState("Hit", Clip(0.2f), ScriptableObject.CreateInstance<UnitHitAnimatorStateBehaviour>());
            controller.AddState("Die", Clip(0.3f), ScriptableObject.CreateInstance<UnitDieAnimatorStateBehaviour>());
            controller.AddState("Swap", Clip(0.3f, ("AnimationEvent_OnTeleportOutEnd", 0.1f), ("AnimationEvent_OnTeleportInEnd", 0.25f)), ScriptableObject.CreateInstance<UnitSwapAnimatorStateBehaviour>());
            controller.AddState("Wake", Clip(0.3f, ("AnimationEvent_OnWakeAnimEnd", 0.25f)), ScriptableObject.CreateInstance<UnitWakeAnimatorStateBehaviour>());
            controller.AddTransition("IsRolling", "Roll");
            controller.AddTransition("Idle", "IsAttacking", "Attack");
            controller.AddTransition("Attack", "IsAttacking", "Attack2", atEnd: true);
            controller.AddTransition("Attack2", "IsAttacking", "Attack3", atEnd: true);
            controller.AddTransition("Attack", "Attack");
            controller.AddTransition("Hit", "Hit");
            controller.AddTransition("Die", "Die");
            controller.AddTransition("Swap", "Swap");
            controller.AddTransition("Wake", "Wake");
            return controller;
        }

        /// <summary>A blank clip of the given length that raises its events at their times.</summary>
        internal static AnimationClip Clip(float length, params (string name, float time)[] events)
        {
            var clip = new AnimationClip { length = length };
            foreach ((string name, float time) in events) clip.AddEvent(new AnimationEvent { functionName = name, time = time, intParameter = 1 });
            return clip;
        }

        /// <summary>A unit's view: body and mover, hitbox, clickbox (clickable), collector and its combat and aggro sensors.</summary>
        static GameObject UnitViewPrefab()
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
            view.clickbox.gameObject.layer = LayerMask.NameToLayer("Clickable");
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
            animation.AddClip(Clip(0.2f, ("OnCollect", 0.1f)), key + "_collect");
            var collectible = Add<Collectible>(prefab);
            collectible.type = type;
            Set(collectible, "animation", animation);
            Fill(collectible, 2);
            prefab.AddComponent<CollectibleAnimationEventHandler>().collectible = collectible;
            return prefab;
        }

        /// <summary>The cave chest: its open clips (plain, and epic for a chest with an item) and close clip raise the chest's events.</summary>
        static GameObject ChestPrefab()
        {
            GameObject prefab = GameObject.CreatePrefab("CaveChest");
            var animator = prefab.AddComponent<Animator>();
            animator.runtimeAnimatorController = new RuntimeAnimatorController();
            animator.runtimeAnimatorController.AddState("chest_idle");
            const string On = "AnimationEvent_OnChest";
            foreach (string open in new[] { "chest_open", "chest_open_epic" })
                animator.runtimeAnimatorController.AddState(open, Clip(0.5f, (On + "Opened", 0.1f), ("AnimationEvent_OnShowItemReward", 0.2f), (On + "OpenAnimEnd", 0.3f)));
            animator.runtimeAnimatorController.AddState("chest_close", Clip(0.3f, (On + "CloseAnimEnd", 0.1f)));
            var view = Add<ChestViewController>(prefab);
            Set(view, "animator", animator);
            Fill(view, 2);
            return prefab;
        }

        /// <summary>The inventory: the pagers' page marks are images, a character has four spell slots.</summary>
        static GameObject InventoryPrefab()
        {
            GameObject prefab = Prefab<InventoryViewControllerV2>("Inventory");
            PageMarks(prefab);
            foreach (ButtonBindingsViewController bindings in prefab.GetComponentsInChildren<ButtonBindingsViewController>(true)) BindingsScreen(bindings);
            foreach (CharacterSpellSlotsViewController slots in prefab.GetComponentsInChildren<CharacterSpellSlotsViewController>(true))
                Set(slots, "slots", Array.ConvertAll(new int[4], i => Filled<SpellSlot>(slots.gameObject, "Slot")));
            return prefab;
        }

        /// <summary>The upgrade panel: the grid's twelve cells, the pager's page marks, the confirmation's yes and no buttons animated.</summary>
        static GameObject UpgradePanelPrefab()
        {
            GameObject prefab = Prefab<UpgradePanelViewControllerV2>("UpgradePanel");
            PageMarks(prefab);
            foreach (UpgradeGridViewController grid in prefab.GetComponentsInChildren<UpgradeGridViewController>(true))
                Set(grid, "gridCellViewControllers", Array.ConvertAll(new int[12], i => Filled<GridCellViewController>(grid.gameObject, "Cell")));
            foreach (UpgradeConfirmationPanelViewController confirmation in prefab.GetComponentsInChildren<UpgradeConfirmationPanelViewController>(true)) {
                foreach (string button in new[] { "Yes", "No" }) {
                    var animated = Add<AnimatedButton>(Get<Button>(confirmation, button.ToLower() + "Button").gameObject);
                    Fill(animated, 6);
                    Set(confirmation, "animated" + button + "Button", animated);
                }
            }
            return prefab;
        }

        static void PageMarks(GameObject prefab)
        {
            foreach (PagerViewController pager in prefab.GetComponentsInChildren<PagerViewController>(true)) Get<GameObject>(pager, "pageIndicatorPrefab").AddComponent<Image>();
        }

        /// <summary>A child holding the game's component, its references filled.</summary>
        static T Filled<T>(GameObject parent, string name) where T : Component
        {
            T component = Add<T>(UIChild(parent, name));
            Fill(component, 6);
            return component;
        }

        static T Get<T>(object target, string field) =>
            (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(target);

        /// <summary>A button bindings screen: its rows' prefab, each column's content, and the black background's canvas.</summary>
        internal static void BindingsScreen(ButtonBindingsViewController bindings)
        {
            GameObject row = GameObject.CreatePrefab("ButtonBindingsListItem");
            Fill(Add<ButtonBindingsListItem>(row), 10);
            Set(bindings, "listItemPrefab", row);
            bindings.blackBackgroundCanvasGroup.gameObject.AddComponent<Canvas>();
            foreach (ScrollRect column in bindings.GetComponentsInChildren<ScrollRect>(true))
                column.content = UIChild(column.gameObject, "Content").GetComponent<RectTransform>();
        }

        /// <summary>The spike trap: its trigger circle, blank spikes and clips.</summary>
        static GameObject SpikeTrapPrefab()
        {
            GameObject prefab = GameObject.CreatePrefab("SpikeTrap");
            var circle = prefab.AddComponent<CircleCollider2D>();
            circle.isTrigger = true;
            var trap = Add<SpikeTrapBehaviour>(prefab);
            Set(trap, "collider", circle);
            Fill(trap, 10);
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

        static SkinData_CollectibleGold GoldSkin()
        {
            var skin = Asset<SkinData_CollectibleGold>("Gold");
            skin.gold = BlankSprite();
            return skin;
        }

        static Sprite BlankSprite() => Sprite.Create(new Texture2D(8, 8), new Rect(0, 0, 8, 8), Vector2.zero);

        /// <summary>A prefab holding the game's component, its references filled as the prefab file holds them.</summary>
        static GameObject Prefab<T>(string name) where T : Component
        {
            GameObject prefab = GameObject.CreatePrefab(name);
            if (typeof(T).Name.Contains("UI") || typeof(T).Name.Contains("Panel") || typeof(T).Name.Contains("Text") || typeof(T).Name.Contains("Tracker")) prefab.AddComponent<RectTransform>();
            Fill(Add<T>(prefab), 6);
            return prefab;
        }

        /// <summary>The sounds, effects, colours and text animations of a config or data object as blank assets.</summary>
        static void Blanks(object target, int depth)
        {
            foreach (FieldInfo f in target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)) {
                Type ft = f.FieldType;
                if (ft == typeof(SoundData) || ft == typeof(VFXData) || ft == typeof(CombatTextAnimation) || ft == typeof(ColorConfigData) || ft == typeof(ColorData) || ft == typeof(TMPro.TMP_ColorGradient)) {
                    if (f.GetValue(target) as UnityEngine.Object != null) continue;
                    var blank = AsRead(ScriptableObject.CreateInstance(ft == typeof(CombatTextAnimation) ? typeof(DamageTextAnimation) : ft));
                    blank.name = f.Name;
                    if (blank is VFXData vfx) vfx.prefab = vfxPrefab;
                    f.SetValue(target, blank);
                } else if (depth > 0 && ft.IsClass && ft.Assembly == typeof(Bootstrap).Assembly && !typeof(UnityEngine.Object).IsAssignableFrom(ft) && f.GetValue(target) is object nested) {
                    Blanks(nested, depth - 1);
                }
            }
        }

        /// <summary>
        /// Fills a game script as its scene or prefab file holds it: each unset object reference gets the
        /// ancestor that holds one, or a blank child holding the asked component (filled in turn), or a blank
        /// asset. The GUI base makes its inventory from InventoryConfig's prefab when the scene leaves it unset.
        /// </summary>
        internal static void Fill(Component target, int depth) => Fill(target, depth, new HashSet<object>());

        static void Fill(Component owner, int depth, HashSet<object> seen)
        {
            if (depth <= 0 || !seen.Add(owner)) return;
            for (Type t = owner.GetType(); t != null && t.Assembly == typeof(Bootstrap).Assembly; t = t.BaseType) {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (f.IsNotSerialized || f.IsInitOnly) continue;
                    object current = f.GetValue(owner);
                    if (current is Component existing && existing != null && existing.GetType().Assembly == typeof(Bootstrap).Assembly) Fill(existing, depth - 1, seen);
                    if (current is UnityEngine.Object o ? o != null : current != null) continue;
                    Type ft = f.FieldType;
                    if (owner is GUIBase && ft == typeof(InventoryViewControllerV2)) continue;
                    if (ft == typeof(GameObject)) {
                        f.SetValue(owner, UIChild(owner.gameObject, f.Name));
                    } else if (ft == typeof(Transform) || ft == typeof(RectTransform)) {
                        f.SetValue(owner, UIChild(owner.gameObject, f.Name).transform);
                    } else if (typeof(Component).IsAssignableFrom(ft) && Ancestor(owner, ft) is Component parent) {
                        // A reference up the hierarchy (a menu's scene, a panel's controller).
                        f.SetValue(owner, parent);
                    } else if (typeof(Component).IsAssignableFrom(ft) && !ft.IsAbstract) {
                        Component added = AsRead(UIChild(owner.gameObject, f.Name).AddComponent(ft));
                        f.SetValue(owner, added);
                        Fill(added, depth - 1, seen);
                    } else if (typeof(ScriptableObject).IsAssignableFrom(ft) && !ft.IsAbstract) {
                        ScriptableObject asset = AsRead(ScriptableObject.CreateInstance(ft));
                        asset.name = f.Name;
                        f.SetValue(owner, asset);
                    }
                }
            }
        }

        static Component Ancestor(Component c, Type type)
        {
            for (Transform t = c.transform; t != null; t = t.parent) {
                Component found = t.gameObject.GetComponent(type);
                if (found != null) return found;
            }
            return null;
        }
    }
}
