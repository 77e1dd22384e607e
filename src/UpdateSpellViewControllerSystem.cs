/*
 * Calls Execute on every combat entity's spell view controller once per frame, driving the
 * controllers that CreateSpellVFXSystem attaches.
 */
using Entitas;


public class UpdateSpellViewControllerSystem : IExecuteSystem
{
    readonly IGroup<CombatEntity> group;

    public UpdateSpellViewControllerSystem(Contexts contexts)
    {
        group = contexts.combat.GetGroup(CombatMatcher.SpellViewController);
    }

    public void Execute()
    {
        foreach(var e in group)
        {
            e.spellViewController.value.Execute();
        }
    }

}
