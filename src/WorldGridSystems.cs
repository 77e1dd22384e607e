/*
 * WorldGridSystems adds nothing. On each Execute, WorldGridLogicSystems runs the push and pop
 * state systems first, then the grid element add and remove systems, then CQ1GridSystem, all after
 * initialization.
 */
using Entitas;

public class WorldGridSystems : Feature
{
    // NO GAMEPLAY LOGIC

    public WorldGridSystems(Contexts contexts)
    {

    }
}

public class WorldGridLogicSystems : Feature
{
    public WorldGridLogicSystems(Contexts contexts)
    {
        // Grid State
        Add(new PushGridStateSystem(contexts));
        Add(new PopGridStateSystem(contexts));

        // Grid Element
        Add(new AddGridElementSystem(contexts));
        Add(new RemoveGridElementSystem(contexts));

        // World Grid
        Add(new CQ1GridSystem(contexts));
    }
}
