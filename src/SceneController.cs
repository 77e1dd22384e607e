/*
 * Drives one scene's lifetime around the shared entity contexts. Awake boots the game systems and
 * spawns both players when the systems are not running yet. OnEnable, which Unity runs before
 * Start, registers the scene's portals in the shared index, moves the players to a pending exit
 * portal, and spawns traps, chests and NPCs. Start attaches quest controllers and teleports
 * players to the scene spawn points unless a portal already placed them. Transition callbacks lock
 * and unlock the players and start music and sub-quests, Activate and Deactivate handle
 * collectibles, quest givers and map icons, and OnDisable and OnDestroy undo the setup.
 */
using UnityEngine;
using System.Collections.Generic;
using CatQuest;
using CatQuest.Data;

using HutongGames.PlayMaker;
using CQ2;

public class SceneController : MonoBehaviour, ITransitionEnterStartedListener, ITransitionEnterEndedListener,
    ITransitionExitStartedListener, ITransitionExitEndedListener
{
    [SerializeField]
    private SceneData sceneData;

    /// <summary>
    /// This refers to the dictionary held in game state, so entries added here are visible to other
    /// code and must be removed when this scene goes away.
    /// </summary>
    private Dictionary<PortalID, PortalTrigger> portalIndex;
    private PortalTrigger[] portalTriggers;

    [SerializeField]
    private GameObject questGiversContainer;
    [SerializeField]
    private GameObject questsContainer;
    [SerializeField]
    private GameObject scriptsContainer;
    [SerializeField]
    private GameObject npcsContainer;

    [SerializeField]
    private Transform p1SpawnPoint;
    [SerializeField]
    private Transform p2SpawnPoint;

    private ChestTrigger[] chestTriggers;
    private QuestGiver[] questGivers;
    private AncientTabletController[] ancientTablets;
    private QuestBookkeeper[] bookkeepers;

    [SerializeField]
    private MetaIcons metaIcons;

    [SerializeField]
    private TilemapGridOptimized tilemapGrid;

    /// <summary>
    /// OnEnable sets this when the players were placed at an exit portal; Start reads it to skip
    /// its own spawn-point teleport.
    /// </summary>
    private bool exitPortalUsed;

    private void Awake()
    {
        // The bootstrap runs only when game systems are not started yet. In that case both player
        // entities get their units and spawn commands here, before OnEnable and Start use them.
        if (!Bootstrap.AreGameSystemsStarted())
        {
            Bootstrap.StartGameSystems();
            
            var configContext = Contexts.sharedInstance.config;
            var p1 = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);
            var p2 = Contexts.sharedInstance.game.GetEntityWithPlayerId(1);
            // Player 0 gets the cat unit and faces right, and player 1 gets the dog unit and faces
            // left, matching the facings used for teleports below.
            p1.AddUnit(configContext.gameConfig.value.catUnitData);
            p1.isMovable = true;
            p2.AddUnit(configContext.gameConfig.value.dogUnitData);
            p2.isMovable = true;
            p1.AddSpawnCommand(1, p1SpawnPoint.position, Vector2.right, 0f);
            p2.AddSpawnCommand(1, p2SpawnPoint.position, Vector2.left, 0f);

            var env = ScriptingUtils.GetEnvironment(p1SpawnPoint.position, p2SpawnPoint.position, SceneType.None);
            Contexts.sharedInstance.gameState.ReplaceEnvironment(env);

            Contexts.sharedInstance.framework.cameraService.value.SetBackgroundImage(sceneData.backgroundSprite);
            Contexts.sharedInstance.framework.cameraService.value.SetForegroundImage(sceneData.foregroundSprite);
            Contexts.sharedInstance.framework.cameraService.value.SetBackgroundColor(sceneData.backgroundColor);
            Contexts.sharedInstance.framework.particleSystemService.value.Play(sceneData.particleSystemPreset);

            Contexts.sharedInstance.gUI.gUIBase.value.ShowCaveTitle(sceneData.GetSceneTitle());

            // This is called last, after the players, environment, camera images and title are set
            // up.
            Bootstrap.InitializeAfterLoad();
        }
    }

    private void Start()
    {
        var p1 = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);
        var p2 = Contexts.sharedInstance.game.GetEntityWithPlayerId(1);

        // Each controller is attached to the quest entity with its questID. Every questID here
        // must have a quest entity, because the lookup result is used directly.
        QuestController[] questControllers = questsContainer.GetComponentsInChildren<QuestController>();
        for (int i = 0; i < questControllers.Length; i++)
        {
            var controller = questControllers[i];
            var questEntity = Contexts.sharedInstance.quest.GetEntityWithQuestID(controller.questID);
            questEntity.AddQuestController(controller);
        }

        // This is skipped when OnEnable already placed the players at an exit portal, because
        // teleporting here would move them back to the scene spawn points.
        if (!exitPortalUsed)
        {
            // Only players with a view controller and no pending teleport are moved, so a teleport
            // already queued elsewhere wins.
            if (!p1.hasTeleportCommand && p1.hasUnitViewController)
            {
                p1.AddTeleportCommand(p1SpawnPoint.position);
                p1.facing.value = Vector3.right;
            }

            if (!p2.hasTeleportCommand && p2.hasUnitViewController)
            {
                p2.AddTeleportCommand(p2SpawnPoint.position);
                p2.facing.value = Vector3.left;
            }

            // The environment is derived from both spawn positions and from the scene type taken
            // from the scene name, and it replaces the one set in Awake.
            var sceneType = ScriptingUtils.GetSceneTypeFromName(sceneData.sceneName);
            var env = ScriptingUtils.GetEnvironment(p1SpawnPoint.position, p2SpawnPoint.position, sceneType);

            Contexts.sharedInstance.gameState.ReplaceEnvironment(env);
        }
    }

    private void OnEnable()
    {
        Contexts.sharedInstance.framework.cameraService.value.SetCameraEnabled(true);

        Debug.LogFormat("SceneController enabled! {0}", sceneData.sceneName);

        // These four listeners are removed again in OnDisable, so each enable subscribes once.
        Contexts.sharedInstance.framework.sceneTransitionEntity.AddTransitionExitStartedListener(this);
        Contexts.sharedInstance.framework.sceneTransitionEntity.AddTransitionExitEndedListener(this);
        Contexts.sharedInstance.framework.sceneTransitionEntity.AddTransitionEnterStartedListener(this);
        Contexts.sharedInstance.framework.sceneTransitionEntity.AddTransitionEnterEndedListener(this);

        var p1 = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);
        var p2 = Contexts.sharedInstance.game.GetEntityWithPlayerId(1);
        SceneType sceneType;


        var spikeTrapSpawners = GetComponentsInChildren<SpikeTrapSpawner>();
        for (int i = 0; i < spikeTrapSpawners.Length; i++)
        {
            Contexts.sharedInstance.game.SpawnSpikeTrap(spikeTrapSpawners[i]);
        }

        // Dictionary.Add throws on a duplicate key, so every PortalID must be unique within the
        // index. OnDisable clears the index, which lets the same portals be added again on the
        // next enable.
        portalIndex = Contexts.sharedInstance.gameState.portalIndex.value;

        portalTriggers = GetComponentsInChildren<PortalTrigger>();
        for (int i = 0; i < portalTriggers.Length; i++)
        {
            PortalTrigger portal = portalTriggers[i];

            portalIndex.Add(portal.portalID, portal);
        }

        sceneType = ScriptingUtils.GetSceneTypeFromName(sceneData.sceneName);

        // A pending exit portal means the players arrive through a portal of this scene. If its ID
        // is not in the index, nothing below runs and the exit portal stays pending.
        if (Contexts.sharedInstance.gameState.hasExitPortal)
        {
            PortalTrigger exitPortal;
            if (portalIndex.TryGetValue(Contexts.sharedInstance.gameState.exitPortal.portalID, out exitPortal))
            {
                ScriptingUtils.TeleportToPortal(p1, exitPortal.p1SpawnPoint.position, Vector2.right);
                ScriptingUtils.TeleportToPortal(p2, exitPortal.p2SpawnPoint.position, Vector2.left);
                
                // A player arriving asleep or mid-death is put back into idle. The catnap command
                // is removed, the animator restarts the idle state, and the death, wake and lock
                // flags are cleared so the unit can act again.
                if (p1.hasUnitViewController && p1.unitViewController.value.model != null)
                {
                    if (p1.hasCatnapCommand)
                        p1.RemoveCatnapCommand();

                    p1.unitViewController.value.model.animator.Play(Constants.AnimatorHash.IdleState, -1, 0f);

                    p1.unitFlags.value = p1.unitFlags.value.UnsetUnitFlag(UnitFlags.DieAnimStarted 
                        | UnitFlags.DieAnimEnded
                        | UnitFlags.WakeAnimStart
                        | UnitFlags.WakeAnimEnded
                        | UnitFlags.CannotMove
                        | UnitFlags.CannotAttack
                        | UnitFlags.CannotRoll
                        | UnitFlags.CannotGetHit
                        | UnitFlags.CannotSwap
                        | UnitFlags.CannotTeleport
                        | UnitFlags.CannotBeTargeted);
                    p1.isMovable = true;
                }

                if (p2.hasUnitViewController && p2.unitViewController.value.model != null)
                {
                    if (p2.hasCatnapCommand)
                        p2.RemoveCatnapCommand();

                    p2.unitViewController.value.model.animator.Play(Constants.AnimatorHash.IdleState, -1, 0f);

                    p2.unitFlags.value = p2.unitFlags.value.UnsetUnitFlag(UnitFlags.DieAnimStarted
                        | UnitFlags.DieAnimEnded
                        | UnitFlags.WakeAnimStart
                        | UnitFlags.WakeAnimEnded
                        | UnitFlags.CannotMove
                        | UnitFlags.CannotAttack
                        | UnitFlags.CannotRoll
                        | UnitFlags.CannotGetHit
                        | UnitFlags.CannotSwap
                        | UnitFlags.CannotTeleport
                        | UnitFlags.CannotBeTargeted);
                    p2.isMovable = true;
                }

                // This is set before Start runs, so Start leaves the players at the portal spawn
                // points.
                exitPortalUsed = true;

                // Removing the exit portal stops the next enable from placing the players here
                // again.
                Contexts.sharedInstance.gameState.RemoveExitPortal();

                var environment = ScriptingUtils.GetEnvironment(exitPortal.p1SpawnPoint.position, exitPortal.p2SpawnPoint.position, sceneType);
                Contexts.sharedInstance.gameState.ReplaceEnvironment(environment);

                // The chroma idle animation takes the environment's name, except for the two named
                // caves, which use Zero, matching SetChromaLighting.
                if ((environment == CQ2.Environment.Cave && sceneData.sceneName == "Cave_lioncave")
                    || (environment == CQ2.Environment.Tomb && sceneData.sceneName == "Tomb_wolfcave"))
                {
                    Contexts.sharedInstance.audio.ReplaceChromaIdleAnimationName("Zero");
                }
                else
                {
                    Contexts.sharedInstance.audio.ReplaceChromaIdleAnimationName(environment.ToString());
                }

                if (environment == CQ2.Environment.Desert)
                {
                    AchievementSystem.checkAchievement.Invoke(AchievementID.TheLupusEmpire);
                }
            }
        }
        else if (sceneType == SceneType.Overworld)
        {
            // Without an exit portal, an overworld scene takes its environment from the saved
            // checkpoint positions of both players.
            var environment = ScriptingUtils.GetEnvironment(Contexts.sharedInstance.gameState.checkpoint.p1position,
                Contexts.sharedInstance.gameState.checkpoint.p2position, sceneType);

            Contexts.sharedInstance.gameState.ReplaceEnvironment(environment);
            Contexts.sharedInstance.audio.ReplaceChromaIdleAnimationName(environment.ToString());
        }

        // The current BGM and ambience are stopped here; this scene's own tracks are created in
        // OnTransitionEnterStarted.
        Contexts.sharedInstance.audio.StopBGM(0.5f);
        Contexts.sharedInstance.audio.StopAmbient(0.5f);

        if (sceneData != null)
        {
            Contexts.sharedInstance.framework.cameraService.value.SetBackgroundImage(sceneData.backgroundSprite);
            Contexts.sharedInstance.framework.cameraService.value.SetForegroundImage(sceneData.foregroundSprite);
            Contexts.sharedInstance.framework.cameraService.value.SetBackgroundColor(sceneData.backgroundColor);
            Contexts.sharedInstance.framework.particleSystemService.value.Play(sceneData.particleSystemPreset);
        }

        // Passing true includes inactive children. The array is kept for despawning in OnDisable
        // and for CheckDungeonComplete.
        chestTriggers = GetComponentsInChildren<ChestTrigger>(true);
        for (int i = 0; i < chestTriggers.Length; i++)
        {
            var chest = chestTriggers[i];
            chest.SpawnChest();
        }
        
        var npcSpawners = npcsContainer.GetComponentsInChildren<NPCSpawner>();
        for (int i = 0; i < npcSpawners.Length; i++)
        {
            var npcSpawner = npcSpawners[i];
            // NPCs are spawned with a fade-in duration of 0.
            npcSpawner.Spawn(0);
        }

        // These are cached for CheckDungeonComplete and for the map icons set up in Activate.
        ancientTablets = GetComponentsInChildren<AncientTabletController>();
        bookkeepers = GetComponentsInChildren<QuestBookkeeper>();

        ScriptingUtils.MonsterChestOn();
    }

    private void OnDisable()
    {
        Debug.LogFormat("DISABLE {0}", sceneData.sceneName);
        Contexts.sharedInstance.framework.sceneTransitionEntity.RemoveTransitionExitStartedListener(this);
        Contexts.sharedInstance.framework.sceneTransitionEntity.RemoveTransitionExitEndedListener(this);
        Contexts.sharedInstance.framework.sceneTransitionEntity.RemoveTransitionEnterStartedListener(this);
        Contexts.sharedInstance.framework.sceneTransitionEntity.RemoveTransitionEnterEndedListener(this);

        // This clears the whole shared index, not only this scene's entries, so OnEnable can add
        // the same IDs again.
        portalIndex.Clear();

        CollectibleSpawner[] collectibleSpawners = GetComponentsInChildren<CollectibleSpawner>();
        for (int i = 0; i < collectibleSpawners.Length; i++)
        {
            CollectibleSpawner collectible = collectibleSpawners[i];
            collectible.Despawn();
        }

        var spikeTrapSpawners = GetComponentsInChildren<SpikeTrapSpawner>();
        for (int i = 0; i < spikeTrapSpawners.Length; i++)
        {
            Contexts.sharedInstance.game.DespawnSpikeTrap(spikeTrapSpawners[i]);
        }

        // CheckDungeonComplete walks this array, so it must be called only while the scene is
        // enabled.
        for (int i = 0; i < chestTriggers.Length; i++)
        {
            var chest = chestTriggers[i];
            chest.DespawnChest();
        }
        chestTriggers = null;

        // The spawners are looked up again rather than cached. Each Despawn acts only if its NPC
        // is still spawned.
        var npcSpawners = npcsContainer.GetComponentsInChildren<NPCSpawner>();
        for (int i = 0; i < npcSpawners.Length; i++)
        {
            var npcSpawner = npcSpawners[i];
            npcSpawner.Despawn(0);
        }

        ancientTablets = null;
        bookkeepers = null;

        // Monster chests are torn down here, while ScriptingUtils.MonsterChestOn is called at the
        // end of OnEnable.
        var monsterChests = GetComponentsInChildren<MonsterChestController>();
        for (int i = 0; i < monsterChests.Length; i++)
        {
            monsterChests[i].TearDown();
        }
    }

    private void OnDestroy()
    {
        // Dictionary.Remove does nothing for keys that OnDisable already cleared.
        for (int i = 0; i < portalTriggers.Length; i++)
        {
            portalIndex.Remove(portalTriggers[i].portalID);
        }

        var questControllers = questsContainer.GetComponentsInChildren<QuestController>();
        for (int i = 0; i < questControllers.Length; i++)
        {
            var controller = questControllers[i];
            var questEntity = Contexts.sharedInstance.quest.GetEntityWithQuestID(controller.questID);
            // Only a controller that is still attached is removed, so quests with no entity or
            // controller are skipped.
            if (questEntity != null && questEntity.hasQuestController)
                questEntity.RemoveQuestController();
        }
    }

    /// <summary>
    /// Runs as this scene's entry transition begins. Sub-quests of this scene are marked started
    /// and their controllers started, and active spells are cleared. The companion lock from
    /// OnTransitionExitStarted is lifted, and music, ambience and chroma lighting for the scene
    /// start.
    /// </summary>
    public void OnTransitionEnterStarted(FrameworkEntity entity)
    {
        Debug.LogFormat("TransitionEnterStarted {0}", sceneData.name);
        
        var questControllers = questsContainer.GetComponentsInChildren<QuestController>();
        for (int i = 0; i < questControllers.Length; i++)
        {
            var controller = questControllers[i];
            var questEntity = Contexts.sharedInstance.quest.GetEntityWithQuestID(controller.questID);
            if (questEntity.isSubQuest)
            {
                questEntity.isQuestStarted = true;
                controller.StartQuestController();
            }
        }

        Contexts.sharedInstance.combat.ClearActiveSpells();

        SetCompanionCannotMoveFlag(false);

        if (sceneData != null && sceneData.backgroundMusic != null)
        {
            Debug.Log("Start Playing BGM");
            Contexts.sharedInstance.audio.CreateBGM(sceneData.backgroundMusic);
        }

        if (sceneData != null && sceneData.ambientSound != null)
        {
            Debug.Log("Start Playing Ambience");
            Contexts.sharedInstance.audio.CreateAmbient(sceneData.ambientSound);
        }

        if (sceneData != null)
        {
            SetChromaLighting(this.sceneData);
        }
    }

    public void OnTransitionEnterEnded(FrameworkEntity entity)
    {
        Debug.LogFormat("TransitionEnterEnded {0}", sceneData.name);

        if(sceneData != null)
        {
            Contexts.sharedInstance.gUI.gUIBase.value.ShowCaveTitle(sceneData.GetSceneTitle());
        }

        // Damage is allowed again only once the entry transition has ended, so the players stay
        // invulnerable through the whole transition.
        SetPlayerCannotTakeDamageFlag(false);
    }

    /// <summary>
    /// Runs as the exit transition begins. Projectiles are cleared, spell animation events paused
    /// and damage triggers reset, then both players are made unable to take damage and the
    /// companion is locked. The entry callbacks undo these steps.
    /// </summary>
    public void OnTransitionExitStarted(FrameworkEntity entity)
    {
        Debug.LogFormat("TransitionExitStarted {0}", sceneData.name);
        
        Contexts.sharedInstance.game.ClearSpawnedProjectiles();
        Contexts.sharedInstance.combat.SetSpellAnimationEventsActive(false);

        Contexts.sharedInstance.game.ResetAllDamageTriggers();

        SetPlayerCannotTakeDamageFlag(true);
        SetCompanionCannotMoveFlag(true);
    }

    public void OnTransitionExitEnded(FrameworkEntity entity)
    {
        Debug.LogFormat("TransitionExitEnded {0}", sceneData.name);
        
        // Only sub-quest controllers are ended, the same set started in OnTransitionEnterStarted.
        QuestController[] questControllers = questsContainer.GetComponentsInChildren<QuestController>();
        for (int i = 0; i < questControllers.Length; i++)
        {
            var controller = questControllers[i];
            var questEntity = Contexts.sharedInstance.quest.GetEntityWithQuestID(controller.questID);
            if (questEntity.isSubQuest)
            {
                controller.EndQuestController();
            }
        }

        // This re-enables the spell animation events paused in OnTransitionExitStarted.
        Contexts.sharedInstance.combat.SetSpellAnimationEventsActive(true);
        Contexts.sharedInstance.gUI.gUIBase.value.HideCaveTitle();
    }

    /// <summary>
    /// OnEnable must have run first, since this passes the portals and bookkeepers cached there to
    /// the map icons. This method also fills questGivers, which Deactivate walks, so Activate must
    /// come before Deactivate.
    /// </summary>
    public void Activate()
    {
        Debug.LogFormat("SceneController::Activate {0}", sceneData.name);

        CollectibleSpawner[] collectibleSpawners = GetComponentsInChildren<CollectibleSpawner>();
        for (int i = 0; i < collectibleSpawners.Length; i++)
        {
            CollectibleSpawner collectible = collectibleSpawners[i];
            collectible.Spawn();
        }

        questGivers = questGiversContainer.GetComponentsInChildren<QuestGiver>();
        for (int i = 0; i < questGivers.Length; i++)
        {
            var questGiver = questGivers[i];
            questGiver.Initialize();
        }


        if (metaIcons != null)
        {
            metaIcons.Initialize(portalTriggers, questGivers, bookkeepers);
        }

        if (tilemapGrid != null)
            tilemapGrid.Enable();
    }

    public void Deactivate()
    {
        Debug.Log("SceneController::Deactivate");

        for (int i = 0; i < questGivers.Length; i++)
        {
            var questGiver = questGivers[i];
            questGiver.TearDown();
        }

        if (metaIcons != null)
            metaIcons.TearDown();

        var expPrefab = Contexts.sharedInstance.config.gameConfig.value.prefabs.exp;
        var goldPrefab = Contexts.sharedInstance.config.gameConfig.value.prefabs.gold;
        Contexts.sharedInstance.framework.gameObjectPoolService.value.Reset(expPrefab);
        Contexts.sharedInstance.framework.gameObjectPoolService.value.Reset(goldPrefab);

        if (tilemapGrid != null)
            tilemapGrid.Disable();
    }

    /// <summary>
    /// Sets or clears CannotTakeDamage on player 0 and player 1 together: true during the exit
    /// transition, false once the entry transition ends.
    /// </summary>
    private void SetPlayerCannotTakeDamageFlag(bool on)
    {
        var player = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);
        var companion = Contexts.sharedInstance.game.GetEntityWithPlayerId(1);

        if (on)
        {
            player.unitFlags.value = player.unitFlags.value.SetUnitFlag(UnitFlags.CannotTakeDamage);
            companion.unitFlags.value = companion.unitFlags.value.SetUnitFlag(UnitFlags.CannotTakeDamage);
        }
        else
        {
            player.unitFlags.value = player.unitFlags.value.UnsetUnitFlag(UnitFlags.CannotTakeDamage);
            companion.unitFlags.value = companion.unitFlags.value.UnsetUnitFlag(UnitFlags.CannotTakeDamage);
        }
    }

    private void SetCompanionCannotMoveFlag(bool on)
    {
        // Only single-player mode locks the companion during transitions.
        if (Contexts.sharedInstance.gameState.gameMode.value != GameMode.SinglePlayer)
            return;

        var companion = Contexts.sharedInstance.game.GetEntityWithPlayerId(1);

        if (on)
            companion.unitFlags.value = companion.unitFlags.value.SetUnitFlag(UnitFlags.CannotMove);
        else
            companion.unitFlags.value = companion.unitFlags.value.UnsetUnitFlag(UnitFlags.CannotMove);
    }

    /// <summary>
    /// Does nothing in overworld, subscene or zero-dimension scenes. Elsewhere the dungeon counts
    /// as complete only when every ancient tablet's SpellData spell is owned and every chest is
    /// obtained; with no tablets and no chests it completes at once. Completion shows the
    /// translated message as the cave title, adds one to dungeonsCleared, saves progress and checks
    /// the DungeonMaster achievement.
    /// </summary>
    public void CheckDungeonComplete()
    {
        var sceneType = ScriptingUtils.GetCurrentSceneType();

        if (sceneType == SceneType.Overworld || sceneType == SceneType.Subscene || sceneType == SceneType.ZeroDimension)
        {
            return;
        }
        else
        {
            foreach (var tablet in ancientTablets)
            {
                var blackboard = tablet.fsm.FsmVariables;

                // The FSM variable holds the tablet's spell as an object, and the as-cast yields
                // null if that object is not SpellData.
                var spellData = blackboard.FindFsmObject("SpellData").RawValue as SpellData;

                if (!Contexts.sharedInstance.gameState.HasSpell(spellData))
                    return;
            }

            foreach (var chest in chestTriggers)
            {
                if (!Contexts.sharedInstance.gameState.GetEntityWithChestID(chest.triggerID).isObtained)
                    return;
            }

            string completeMessage = "Script/DUNGEON_COMPLETE".Translate();

            Contexts.sharedInstance.gUI.gUIBase.value.ShowCaveTitle(completeMessage);

            Contexts.sharedInstance.gameState.ReplaceDungeonsCleared(Contexts.sharedInstance.gameState.dungeonsCleared.value + 1);

            Contexts.sharedInstance.gameState.SavePlayerProgress();

            AchievementSystem.checkAchievement.Invoke(AchievementID.DungeonMaster);
        }   
    }

    /// <summary>
    /// Picks the chroma idle animation for the scene. Three interiors are matched by name, and
    /// overworld scenes leave it unchanged. Other scenes use their environment's name, except that
    /// Tomb maps to Desert and the two named caves use Zero.
    /// </summary>
    private void SetChromaLighting(SceneData sceneData)
    {
        var audio = Contexts.sharedInstance.audio;
        if (sceneData.sceneName == "Interior_KitCat")
        {
            audio.ReplaceChromaIdleAnimationName("KitCat");
        }
        else if (sceneData.sceneName == "Interior_HottoDoggo")
        {
            audio.ReplaceChromaIdleAnimationName("HottoDoggo");
        }
        else if (sceneData.sceneName == "Interior_ArcaneTemple")
        {
            audio.ReplaceChromaIdleAnimationName("Zero");
        }
        else
        {
            var type = ScriptingUtils.GetSceneTypeFromName(sceneData.sceneName);
            var environment = ScriptingUtils.GetEnvironmentForSceneType(type);
            // Overworld chroma comes from OnEnable instead, which sets it from the environment at
            // the players' positions.
            if (type != SceneType.Overworld)
            {
                switch (environment)
                {
                    case CQ2.Environment.Tomb:
                        if (sceneData.sceneName == "Tomb_wolfcave")
                            audio.ReplaceChromaIdleAnimationName("Zero");
                        else
                            audio.ReplaceChromaIdleAnimationName("Desert");

                        break;

                    case CQ2.Environment.ZeroDimension:
                        audio.ReplaceChromaIdleAnimationName("Zero");
                        break;

                    case CQ2.Environment.Cave:
                        if (sceneData.sceneName == "Cave_lioncave")
                            audio.ReplaceChromaIdleAnimationName("Zero");
                        else
                            audio.ReplaceChromaIdleAnimationName("Cave");

                        break;

                    default:
                        audio.ReplaceChromaIdleAnimationName(environment.ToString());
                        break;

                }
            }
            
        }
    }
}
