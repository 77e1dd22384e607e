/// <summary>
/// The game logic features and systems that no other feature adds. Order matters: views are synced
/// and timers counted down first, units are spawned before they move, projectiles and attacks
/// create hits before combat resolves them, and the AI reacts to this frame's hits before cleanup
/// removes them. Death effects and destruction come last.
/// </summary>
public sealed class LogicSystems : Feature
{
    public LogicSystems(Contexts contexts)
    {
        // Input scheme
        Add(new InitializeInputSystemTypeSystem(contexts));
        Add(new ChangeBehaviourWithInputSystemTypeSystem(contexts));

        // Positions come from the views moved by physics; timers are read by the systems below.
        Add(new SyncTransformSystem(contexts));
        Add(new TimerSystem(contexts));

        Add(new TriggerSystems(contexts));
        Add(new WorldGridLogicSystems(contexts));
        Add(new UnitSystems(contexts));

        // Movement: sprint starts from the moving time, then speeds follow the sprint state.
        Add(new UpdateMovingTimeSystem(contexts));
        Add(new SprintSystem(contexts));
        Add(new UpdateMoveSpeedSystem(contexts));
        Add(new UpdateSprintingMoveSpeedSystem(contexts));
        Add(new ChargeSystem(contexts));

        Add(new ProjectileLogicSystems(contexts));
        Add(new CombatSystems(contexts));
        Add(new AISystems(contexts));
        Add(new DefenceRegenSystem(contexts));

        // Progress and death
        Add(new LevelUpSystem(contexts));
        Add(new CreateDeathVFXSystem(contexts));
        Add(new DestroyUnitSystem(contexts));
        Add(new GameStateChangedSystem(contexts));
    }
}
