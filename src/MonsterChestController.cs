/*
 * Sets up a PlayMaker FSM with a key, the linked chest's transform and a list of spawners. It then
 * ticks the FSM by hand each frame unless the MonsterChestOff flag is set.
 */
using CatQuest.Data;
using HutongGames.PlayMaker;
using UnityEngine;

public class MonsterChestController : MonoBehaviour {
    [SerializeField] private KeyID keyID;
    [SerializeField] private ChestTrigger linkedChest;
    PlayMakerFSM fsm;    

    public void Start() {
        fsm = GetComponent<PlayMakerFSM>();
        fsm.FsmVariables.FindFsmObject("KeyID").Value = keyID;
        fsm.FsmVariables.FindFsmObject("TargetTransform").Value = linkedChest != null ? linkedChest.transform : null;
        
        var spawners = FindObjectsOfType<UnitSpawner>();
        // Only spawners that are neither quest spawners nor respawning are handed to the FSM as
        // the set to clear.
        var invader_spawners = System.Array.FindAll(spawners, (spawner) => { return !spawner.isQuestSpawner && !spawner.respawn; });
        fsm.FsmVariables.FindFsmArray("SpawnersToBeCleared").objectReferences = invader_spawners;
        
        fsm.enabled = true;
        
        // ManualUpdate stops PlayMaker's own update, so the FSM advances only through Update
        // below.
        fsm.Fsm.ManualUpdate = true;
    }
    
    
    public void TearDown() {
        fsm.enabled = false;
    }

    private void Update() {
        if (fsm.enabled) {
            if (!Contexts.sharedInstance.gameState.HasGameStateFlag(GameStateFlags.MonsterChestOff))
                fsm.Fsm.Update();
        }
    }

    public void UnlockChest() {
        linkedChest.UnlockChest();
    }
}
