/*
 * Spawns at most one NPC entity at this object's position with normalized facing. It despawns it
 * through a despawn command and drops the reference, so a later Spawn creates a fresh NPC.
 */
using UnityEngine;
using CatQuest.Data;

[ExecuteInEditMode]
public class NPCSpawner : MonoBehaviour
{
    public UnitData unit;
    public Vector2 facing = Vector2.right;

    private GameEntity npc;

    public void Spawn(float fadeInDuration)
    {
        if (npc == null)
        {
            npc = Contexts.sharedInstance.game.CreateNPC(unit, transform.position, facing.normalized, fadeInDuration);
        }            
    }

    public void Despawn(float fadeOutDuration)
    {
        if (npc != null)
        {
            npc.AddDespawnCommand(fadeOutDuration);
            npc = null;
        }
    }
}
