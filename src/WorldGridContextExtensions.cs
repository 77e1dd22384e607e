/*
 * Creates world grid entities flagged as push or pop commands. PushGridStateSystem and
 * PopGridStateSystem react to them and destroy them after acting.
 */
using CatQuest.Data;
using UnityEngine;
using Entitas;

public static class WorldGridContextExtensions
{
    public static WorldGridEntity CreatePushGridStateCommand(this WorldGridContext context)
    {
        var entity = context.CreateEntity();
        entity.isPushGridStateCommand = true;

        return entity;
    }

    public static WorldGridEntity CreatePopGridStateCommand(this WorldGridContext context)
    {
        var entity = context.CreateEntity();
        entity.isPopGridStateCommand = true;

        return entity;
    }
}
