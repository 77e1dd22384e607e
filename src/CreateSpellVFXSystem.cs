/*
 * Gives each combat entity that gains a Spell component a pooled SpellViewController, stores it on
 * the entity and then initializes it with that entity. The pool service is fetched in Initialize,
 * so Execute depends on Initialize having run first.
 */
using System.Collections.Generic;
using Entitas;

public class CreateSpellVFXSystem : ReactiveSystem<CombatEntity>, IInitializeSystem
{
    readonly ConfigContext configContext;
    IGameObjectPoolService poolService;

    public CreateSpellVFXSystem(Contexts contexts) : base(contexts.combat)
    {
        this.configContext = contexts.config;
    }

    public void Initialize()
    {
        // Read from the shared Contexts instance, not from the contexts passed to the constructor.
        poolService = Contexts.sharedInstance.framework.gameObjectPoolService.value;
    }

    protected override void Execute(List<CombatEntity> entities)
    {
        foreach (var e in entities)
        {
            SpellViewController viewController = poolService.GetInstance<SpellViewController>(configContext.gameConfig.value.prefabs.spellViewController);
            e.AddSpellViewController(viewController);
            viewController.Initialize(e);
        }
    }

    protected override bool Filter(CombatEntity entity)
    {
        // No extra check is made: every entity the Spell trigger collects gets a view controller.
        return true;
    }

    protected override ICollector<CombatEntity> GetTrigger(IContext<CombatEntity> context)
    {
        return context.CreateCollector(
            CombatMatcher.AllOf(CombatMatcher.Spell));
    }
}
