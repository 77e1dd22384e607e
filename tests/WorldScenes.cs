// Scene objects and assets for the world tests as the scenes and config hold them (art and audio blank).
using System;
using System.Linq;
using System.Reflection;
using CatQuest.Data;
using Gardaro.Core;
using HutongGames.PlayMaker;
using UnityEngine;
using UnityEngine.UI;

namespace Tests
{
    static class WorldScenes
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        static Contexts C => Contexts.sharedInstance;
        static bool built;
        static QuestSystemsRunner questRunner;
        public static UnitData Hero, Monster;

        // Config data and pools (unless there), then the game systems.
        public static void Build()
        {
            Harness.Boot();
            if (built) return;
            built = true;
            GameConfigData config = C.config.gameConfig.value;
            if (config.prefabs.unitViewController == null) Pool(config.prefabs.unitViewController = CombatWorld.UnitViewPrefab());
            config.weaponSettings.logicalMeleeWeapon ??= ScriptableObject.CreateInstance<SimpleMeleeWeaponItemData>();
            config.weaponSettings.logicalRangedWeapon ??= ScriptableObject.CreateInstance<SimpleRangedWeaponItemData>();
            ConfigAssets(config, 0);
            GuiContent(config.prefabs);
            Hero = Data("WorldHero", 100);
            Monster = Data("WorldBasic", 500);
            Pool(Hero.prefab, Monster.prefab);
            Harness.StartGame();
        }

        // The GUI base's panels, HUD, world UI and GUI prefabs.
        static void GuiContent(GameConfigData.Prefabs p)
        {
            Fill(C.gUI.gUIBase.value, 0);
            WorldUIViewController worldUI = C.gUI.worldUIViewController.value;
            Fill(worldUI, 0);
            ((Canvas)typeof(WorldUIViewController).GetField("healthBarCanvas", Fields).GetValue(worldUI)).worldCamera ??= C.gUI.gUIBase.value.mainCanvas.worldCamera;
            var inventory = SingletonScriptableObject<InventoryConfig>.Instance;
            inventory.inventoryViewControllerPrefab ??= GuiPrefab<InventoryViewControllerV2>();
            inventory.upgradePanelViewControllerPrefab ??= GuiPrefab<UpgradePanelViewControllerV2>();
            p.fullscreenImagePanelPrefab ??= GuiPrefab<FullscreenImagePanel>();
            if (p.tracker == null) Pool(p.tracker = GuiPrefab<TargetTrackerViewController>());
            if (p.healthBar == null) {
                Pool(p.healthBar = GuiPrefab<WorldUIHealthBarViewControllerV2>());
                var bar = p.healthBar.GetComponent<WorldUIHealthBarViewControllerV2>();
                Set(bar, "digits", Enumerable.Repeat(Sprite.Create(new Texture2D(8, 8), new Rect(0f, 0f, 8f, 8f), Vector2.zero), 10).ToArray());
                GameObject[] slots = Enumerable.Range(0, 4).Select(i => Child(bar.gameObject, "Digit")).ToArray();
                Set(bar, "levelNumber", slots.Select(g => g.AddComponent<Image>()).ToArray());
                Set(bar, "layoutElements", slots.Select(g => g.AddComponent<LayoutElement>()).ToArray());
            }
            if (p.worldButton == null) Pool(p.worldButton = GuiPrefab<WorldUIButtonViewController>());
            if (p.playerArrow == null) Pool(p.playerArrow = GuiPrefab<WorldUIPlayerArrrowViewController>());
            if (p.combatText == null) Pool(p.combatText = GuiPrefab<CombatTextBehaviour>());
        }

        static GameObject GuiPrefab<T>() where T : Component
        {
            GameObject prefab = GameObject.CreatePrefab(typeof(T).Name);
            prefab.AddComponent<RectTransform>();
            Fill(AsRead(prefab.AddComponent<T>()), 0);
            return prefab;
        }

        // Each empty serialized reference gets a child holding one.
        static void Fill(Component component, int depth)
        {
            if (depth > 5) return;
            for (Type t = component.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType) {
                foreach (FieldInfo field in t.GetFields(Fields | BindingFlags.DeclaredOnly)) {
                    if (!field.IsPublic && field.GetCustomAttribute<SerializeField>() == null) continue;
                    if (field.FieldType == typeof(GameObject) && field.GetValue(component) as GameObject == null)
                        field.SetValue(component, Child(component.gameObject, field.Name));
                    if (!typeof(Component).IsAssignableFrom(field.FieldType) || field.FieldType.IsAbstract) continue;
                    if (field.GetValue(component) is Component c && c != null) {
                        if (c is MonoBehaviour && c != component && c.transform.IsChildOf(component.transform)) Fill(c, depth + 1);
                        continue;
                    }
                    var child = new GameObject(field.Name);
                    child.SetActive(false);
                    child.transform.SetParent(component.transform, false);
                    if (field.FieldType != typeof(RectTransform)) child.AddComponent<RectTransform>();
                    Component value = field.FieldType == typeof(Transform) ? child.transform
                        : child.GetComponent(field.FieldType) ?? AsRead(child.AddComponent(field.FieldType));
                    field.SetValue(component, value);
                    if (value is MonoBehaviour) Fill(value, depth + 1);
                    child.SetActive(true);
                }
            }
        }

        // Fields as the engine reads them: no null lists or arrays.
        static T AsRead<T>(T obj)
        {
            if (obj.GetType().Assembly == typeof(Bootstrap).Assembly) JsonUtility.FromJsonOverwrite(JsonUtility.ToJson(obj), obj);
            return obj;
        }

        static readonly Type[] BlankAssets = { typeof(SoundData), typeof(ColorData), typeof(TMPro.TMP_ColorGradient), typeof(ColorConfigData) };

        // Blank sound, colour and text animation assets.
        static void ConfigAssets(object settings, int depth)
        {
            foreach (FieldInfo f in settings.GetType().GetFields()) {
                object value = f.GetValue(settings);
                if (value == null && Array.IndexOf(BlankAssets, f.FieldType) >= 0)
                    f.SetValue(settings, value = AsRead(ScriptableObject.CreateInstance(f.FieldType)));
                else if (value == null && f.FieldType == typeof(CombatTextAnimation))
                    f.SetValue(settings, Asset<DamageTextAnimation>(f.Name));
                if (value != null && depth < 2 && (value is ColorConfigData || f.FieldType.IsNested && f.FieldType.IsClass && !(value is UnityEngine.Object)))
                    ConfigAssets(value, depth + 1);
            }
        }

        static void Pool(params GameObject[] prefabs)
        {
            var pools = (UnityGameObjectPoolService)C.framework.gameObjectPoolService.value;
            var scene = pools.poolDatas;
            pools.poolDatas = prefabs.Select(p => new UnityGameObjectPoolService.PoolData { prefab = p, initialSize = 0 }).ToList();
            pools.Initialize();
            pools.poolDatas = scene;
        }

        // Both heroes, spawned as SceneController does.
        public static GameEntity Player1()
        {
            Build();
            GameEntity p1 = C.game.GetEntityWithPlayerId(0), p2 = C.game.GetEntityWithPlayerId(1);
            if (!p1.hasUnit) {
                p1.AddUnit(Hero);
                p2.AddUnit(Hero);
                p1.isMovable = p2.isMovable = true;
                p1.AddSpawnCommand(1, new Vector3(10f, 0f), Vector2.right, 0f);
                p2.AddSpawnCommand(1, new Vector3(11f, 0f), Vector2.left, 0f);
                Harness.Frames(2);
            }
            return p1;
        }

        public static GameEntity SpawnMonster(Vector3 position)
        {
            Build();
            GameEntity monster = C.game.CreateMonster(Monster, 1, position, Vector2.left, 0f);
            Harness.Frames(2);
            return monster;
        }

        // A quest controller under the quest systems' runner.
        public static PlayMakerFSM QuestController(QuestID quest, Action<Fsm> states)
        {
            Build();
            // A new runner (none, or its scene gone) makes new quests.
            bool first = questRunner == null;
            if (first) {
                foreach (QuestEntity q in C.quest.GetEntities().Where(q => q.hasQuestID)) q.Destroy();
                questRunner = new GameObject("QuestSystems").AddComponent<QuestSystemsRunner>();
            }
            var go = new GameObject("Quest_" + quest.name);
            go.SetActive(false);
            go.transform.SetParent(questRunner.transform, false);
            var fsm = go.AddComponent<PlayMakerFSM>();
            states(fsm.Fsm);
            var controller = go.AddComponent<QuestController>();
            (controller.questID, controller.fsm) = (quest, fsm);
            go.SetActive(true);
            if (first) Harness.Frames(1);
            else C.quest.GetEntityWithQuestID(quest).ReplaceQuestController(controller);
            return fsm;
        }

        // An FSM object, its states built before it wakes.
        public static PlayMakerFSM FsmObject(string name, Action<GameObject, Fsm> states, params Type[] components)
        {
            Build();
            var go = new GameObject(name);
            go.SetActive(false);
            foreach (Type t in components) go.AddComponent(t);
            var fsm = go.GetComponent<PlayMakerFSM>() ?? go.AddComponent<PlayMakerFSM>();
            states(go, fsm.Fsm);
            go.SetActive(true);
            return fsm;
        }

        // A circle volume with the game's component.
        public static T Trigger<T>(Vector3 at) where T : Component
        {
            Build();
            var go = new GameObject(typeof(T).Name);
            go.SetActive(false);
            go.transform.position = at;
            go.AddComponent<CircleCollider2D>();
            var trigger = go.AddComponent<T>();
            go.SetActive(true);
            return trigger;
        }

        // A trigger leaves with its trigger entity.
        public static void Remove(GameTrigger trigger)
        {
            C.game.RemoveTrigger(trigger);
            UnityEngine.Object.Destroy(trigger.gameObject);
        }

        // A cave scene's controller, its spawn points at the heroes, holding the given objects; woken as the scene loads.
        public static SceneController CaveScene(params GameObject[] content)
        {
            var go = new GameObject("Cave_001");
            go.SetActive(false);
            var scene = go.AddComponent<SceneController>();
            Set(scene, "sceneData", SceneDatabase.Instance.entries.Find(s => s.sceneName == "Cave_001"));
            Set(scene, "questsContainer", Child(go, "Quests"));
            Set(scene, "npcsContainer", Child(go, "NPCs"));
            for (int id = 0; id < 2; id++) {
                Transform spawn = Child(go, "P" + (id + 1)).transform;
                spawn.position = C.game.GetEntityWithPlayerId(id).position.value;
                Set(scene, id == 0 ? "p1SpawnPoint" : "p2SpawnPoint", spawn);
            }
            foreach (GameObject g in content) g.transform.SetParent(go.transform, true);
            go.SetActive(true);
            return scene;
        }

        // Player 0 presses Attack in the world input state.
        public static void Interact()
        {
            InputState before = C.input.inputState.value;
            C.input.CreateInputStateCommand(InputStateCommand.Set, InputState.World);
            Harness.Frames(1);
            Rewired.ReInput.players.GetPlayer(0).SetButton(RewiredConsts.Action.Attack, true);
            Harness.Frames(2);
            Rewired.ReInput.players.GetPlayer(0).SetButton(RewiredConsts.Action.Attack, false);
            Harness.Frames(2);
            C.input.CreateInputStateCommand(InputStateCommand.Set, before);
            Harness.Frames(1);
        }

        // The pooled cave chest, its clips raising its events.
        public static void ChestPrefab()
        {
            GameConfigData config = C.config.gameConfig.value;
            if (config.prefabs.caveChest != null) return;
            GameObject prefab = GameObject.CreatePrefab("CaveChest");
            var animator = prefab.AddComponent<Animator>();
            animator.runtimeAnimatorController = new RuntimeAnimatorController();
            animator.runtimeAnimatorController.AddState("chest_idle");
            const string On = "AnimationEvent_OnChest";
            animator.runtimeAnimatorController.AddState("chest_open", Clip(0.5f, On + "Opened", "AnimationEvent_OnShowItemReward", On + "OpenAnimEnd"));
            animator.runtimeAnimatorController.AddState("chest_close", Clip(0.3f, On + "CloseAnimEnd"));
            var view = prefab.AddComponent<ChestViewController>();
            Set(view, "animator", animator);
            Fill(AsRead(view), 0);
            Pool(config.prefabs.caveChest = prefab);
            config.skins.grasslandChestboxSkin ??= Asset<ChestSkinData>("GrasslandChestbox");
            config.skins.desertChestboxSkin ??= Asset<ChestSkinData>("DesertChestbox");
        }

        // The pooled spell view and effect: an area, a clip that casts and hits.
        public static void SpellPrefabs(SpellData spell, float radius)
        {
            GameConfigData config = C.config.gameConfig.value;
            if (config.prefabs.spellViewController == null) {
                config.prefabs.spellViewController = GameObject.CreatePrefab("SpellViewController");
                Pool(config.prefabs.spellViewController.AddComponent<SpellViewController>().gameObject);
            }
            GameObject prefab = GameObject.CreatePrefab(spell.name + "VFX");
            var vfx = AsRead(prefab.AddComponent<VFX>());
            vfx.animationEventHandler = prefab.AddComponent<SpellAnimationEventHandler>();
            vfx.spellCollider = prefab.AddComponent<CircleCollider2D>();
            ((CircleCollider2D)vfx.spellCollider).radius = radius;
            vfx.spellCollider.isTrigger = true;
            vfx.animator = prefab.AddComponent<Animator>();
            vfx.animator.runtimeAnimatorController = new RuntimeAnimatorController();
            vfx.animator.runtimeAnimatorController.AddState("Inactive");
            vfx.animator.runtimeAnimatorController.AddState("Cast", Clip(0.5f, "SpellCast", "SpellCastHit"), ScriptableObject.CreateInstance<VFXActiveAnimatorStateBehaviour>());
            vfx.animator.runtimeAnimatorController.AddTransition("Play", "Cast");
            spell.vfx = Asset<VFXData>(spell.name + "VFX");
            Pool(spell.vfx.prefab = prefab);
        }

        static AnimationClip Clip(float length, params string[] events)
        {
            var clip = new AnimationClip { length = length };
            for (int i = 0; i < events.Length; i++) clip.AddEvent(new AnimationEvent { functionName = events[i], time = 0.1f * (i + 1) });
            return clip;
        }

        public static T Asset<T>(string name) where T : ScriptableObject
        {
            var asset = ScriptableObject.CreateInstance<T>();
            asset.name = name;
            return asset;
        }

        // A unit and model (a monster's name ends in its type).
        static UnitData Data(string name, int health)
        {
            var data = Asset<UnitData>(name);
            (data.health, data.attack, data.mana, data.moveSpeed, data.attackRange) = (health, 5, 10, 3f, 1f);
            (data.hitboxSize, data.moverSize, data.sensorRadius, data.aggroRadius) = (0.5f, 0.3f, 3f, 4f);
            data.onAttackHitSFX = data.onGetHitSFX = data.onGetKilledSFX = Asset<SoundData>("Hit");
            data.overrideAnimator = true;
            data.animatorOverrideController = new RuntimeAnimatorController();
            data.animatorOverrideController.AddState("Idle");
            GameObject prefab = data.prefab = GameObject.CreatePrefab(name);
            var unit = prefab.AddComponent<Unit>();
            (unit.container, unit.containerTransform) = (prefab, prefab.transform);
            unit.animator = prefab.AddComponent<Animator>();
            unit.skin = prefab.AddComponent<UnitSkin>();
            unit.bodyRenderers = new SpriteRenderer[0];
            unit.tinter = Tinter(prefab);
            unit.frontLaunchPoint = unit.backLaunchPoint = prefab.transform;
            unit.animationEventHandler = prefab.AddComponent<UnitAnimationEventHandler>();
            return data;
        }

        static SpriteRendererTinter Tinter(GameObject go)
        {
            var tinter = go.AddComponent<SpriteRendererTinter>();
            Set(tinter, "renderers", new SpriteRenderer[0]);
            return tinter;
        }

        public static GameObject Child(GameObject parent, string name)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent.transform, false);
            return go;
        }

        public static void Set(object target, string field, object value) => Host.BootScene.Set(target, field, value);
    }
}
