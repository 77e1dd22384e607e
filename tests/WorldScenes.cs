// Scene objects and assets for the world tests as the scenes and config hold them (art and audio blank).
using System;
using System.Linq;
using CatQuest.Data;
using HutongGames.PlayMaker;
using UnityEngine;

namespace Tests
{
    static class WorldScenes
    {
        static Contexts C => Contexts.sharedInstance;
        static bool built;
        static QuestSystemsRunner questRunner;
        public static UnitData Monster, Npc;

        // The gameplay scene's monster and NPC and their pools, then the game systems.
        public static void Build()
        {
            CombatWorld.Build();
            if (built) return;
            built = true;
            Monster = Data("WorldBasic", 500);
            Npc = Data("Villager", 100);
            CombatWorld.Pool(Monster.prefab, Npc.prefab);
        }

        // Both heroes, spawned as SceneController does.
        public static GameEntity Player1()
        {
            Build();
            return CombatWorld.SpawnHeroes().p1;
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

        public static SceneController CaveScene(params GameObject[] content) => SceneOf("Cave_001", content);

        // A scene's controller, its spawn points at the heroes, holding the given objects; woken as the scene loads.
        public static SceneController SceneOf(string sceneName, params GameObject[] content)
        {
            var go = new GameObject(sceneName);
            go.SetActive(false);
            var scene = go.AddComponent<SceneController>();
            Set(scene, "sceneData", SceneDatabase.Instance.entries.Find(s => s.sceneName == sceneName));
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

        // Player 0 presses Attack, in the input state that the game is in.
        public static void Interact()
        {
            Rewired.ReInput.players.GetPlayer(0).SetButton(RewiredConsts.Action.Attack, true);
            Harness.Frames(2);
            Rewired.ReInput.players.GetPlayer(0).SetButton(RewiredConsts.Action.Attack, false);
            Harness.Frames(2);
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
            data.prefab = Host.BootScene.UnitModel(name);
            return data;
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
