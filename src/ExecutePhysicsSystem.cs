/*
 * Puts Unity's 2D physics into FixedUpdate simulation mode when the system is constructed,
 * initialized and torn down, so all three points leave the same mode.
 */
using Entitas;
using Entitas.Unity;
using UnityEngine;
using Gardaro.Framework;

public class ExecutePhysicsSystem : Entitas.IInitializeSystem, Entitas.ISystem, Entitas.ITearDownSystem
{
    public ExecutePhysicsSystem(Contexts contexts)
    {
        // Control Physics
        Physics2D.simulationMode  = SimulationMode2D.FixedUpdate;
    }

    public void Initialize()
    {
        // Control Physics
        Physics2D.simulationMode = SimulationMode2D.FixedUpdate;
    }

    public void TearDown()
    {
        // Set back to default
        Physics2D.simulationMode = SimulationMode2D.FixedUpdate;
    }
}
