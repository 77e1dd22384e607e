/// <summary>
/// Runs the combat systems as one feature in the order added: attacks and projectiles, then spell
/// commands and casting, then over-time effects ahead of instant effects so a tick's effect is
/// consumed in the same frame, then traps, heal, damage, knockback, threat and revive.
/// </summary>
public sealed class CombatSystems : Feature {
    public CombatSystems(Contexts contexts) {
        Add(new ProcessAttackSystem(contexts));
        Add(new ResolveAttackSystem(contexts));
        Add(new ProjectileCombatSystems(contexts));
        Add(new ManaRegenSystem(contexts));
        Add(new ProcessPlayerSpellCommandSystem(contexts));
        Add(new ProcessSpellCommandSystem(contexts));
        Add(new SpellCastSystem(contexts));
        Add(new ProcessSpellSystem(contexts));
        Add(new ApplyOverTimeSpellEffectSystem(contexts));
        Add(new ApplySpellEffectSystem(contexts));
        Add(new SpikeTrapSpawnSystem(contexts));
        Add(new SpikeTrapUpdateSystem(contexts));
        Add(new DamageTriggerUpdateSystem(contexts));
        Add(new ApplyHealSystem(contexts));
        Add(new ApplyDamageSystem(contexts));
        Add(new KnockbackSystem(contexts));
        Add(new UpdateAIThreatSystem(contexts));
        Add(new PlayerReviveSystem(contexts));
    }
}
