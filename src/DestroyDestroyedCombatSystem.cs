/// <summary>
/// Each cleanup pass destroys every combat entity holding Destroyed, copying the group into a
/// reused buffer first so destruction doesn't change the collection being iterated.
/// </summary>
public sealed class DestroyDestroyedCombatSystem : Entitas.ICleanupSystem {

    readonly Entitas.IGroup<CombatEntity> _group;
    readonly System.Collections.Generic.List<CombatEntity> _buffer;

    public DestroyDestroyedCombatSystem(Contexts contexts) {
        _group = contexts.combat.GetGroup(CombatMatcher.Destroyed);
        _buffer = new System.Collections.Generic.List<CombatEntity>();
    }

    public void Cleanup() {
        foreach (var e in _group.GetEntities(_buffer)) {
            e.Destroy();
        }
    }
}
