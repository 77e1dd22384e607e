/*
 * Owns the fixed-update and update system trees and drives them through Initialize, FixedUpdate,
 * Update and TearDown. The enabled flag gates both per-frame calls, so nothing runs before
 * Initialize or after TearDown.
 */
using CatQuest;
using DG.DemiLib;
using Entitas;
using UnityEngine;

public class GameSystems 
{
    private UpdateSystems updateSystems;
    private FixedUpdateSystems fixedUpdateSystems;
    public bool enabled;

    public GameSystems(Contexts contexts)
    {
        fixedUpdateSystems = new FixedUpdateSystems(contexts);
        
        updateSystems = new UpdateSystems(contexts);
    }
    
    public void Initialize()
    {
        // Reactive systems are activated first so that their collectors see the entities created
        // next.
        fixedUpdateSystems.ActivateReactiveSystems();
        updateSystems.ActivateReactiveSystems();
        
        // Both player entities exist before the systems initialize, so initialize systems can find
        // them. Cat is player id 0 and dog is player id 1.
        var catEntity = Contexts.sharedInstance.game.CreateEntity();
        catEntity.AddPlayerId(0);
        catEntity.AddPlayerCharacter(PlayerCharacter.Cat);
        catEntity.AddCompanionAIState(null, 0, 0f, 0f);

        var dogEntity = Contexts.sharedInstance.game.CreateEntity();
        dogEntity.AddPlayerId(1);
        dogEntity.AddPlayerCharacter(PlayerCharacter.Dog);
        dogEntity.AddCompanionAIState(null, 0, 0f, 0f);
        
        catEntity.isPlayerControlled = dogEntity.isPlayerControlled = true;
     
        fixedUpdateSystems.Initialize();
        updateSystems.Initialize();

        enabled = true;
    }
    
    public void FixedUpdate()
    {
        if (!enabled)
            return;

        fixedUpdateSystems.Execute();
        fixedUpdateSystems.Cleanup();
    }

    public void Update()
    {
        if (!enabled)
            return;
        
        updateSystems.Execute();
        updateSystems.Cleanup();
    }
    
    public void TearDown()
    {
        // Teardown resets the pool and the game, gameState, worldGrid, combat and quest contexts.
        // Config, audio and framework entities remain.
        Contexts.sharedInstance.framework.gameObjectPoolService.value.Reset();
        
        fixedUpdateSystems.TearDown();
        updateSystems.TearDown();
        
        fixedUpdateSystems.DeactivateReactiveSystems();
        updateSystems.DeactivateReactiveSystems();
        
        Contexts.sharedInstance.game.Reset();
        Contexts.sharedInstance.gameState.Reset();
        Contexts.sharedInstance.worldGrid.Reset();
        Contexts.sharedInstance.combat.Reset();
        Contexts.sharedInstance.quest.Reset();
        
        enabled = false;
    }
}
