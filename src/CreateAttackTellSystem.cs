/*
 * A reactive combat system that fills AttackTell components whose value is still null with a
 * pooled AttackTell object. The pool service is cached in Initialize, so Execute depends on
 * Initialize having run first. Ranged sources scale the tell to their size.x; other sources scale
 * it to their attack diameter.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

public sealed class CreateAttackTellSystem : ReactiveSystem<CombatEntity>, IInitializeSystem {
  private IGameObjectPoolService poolService;
  
  public CreateAttackTellSystem(Contexts contexts) : base(contexts.combat) {
  }

  public void Initialize() {
    poolService = Contexts.sharedInstance.framework.gameObjectPoolService.value;
  }
  
  protected override void Execute(List<CombatEntity> entities) {
    foreach (var e in entities) {
      var attackTell = poolService.GetInstance<AttackTell>(Contexts.sharedInstance.config.gameConfig.value.prefabs.attackTell);
      // If the pool returns null, the component keeps its null value.
      if (attackTell != null) {
        var source = e.source.value;
        if (source.unit.data.isRanged) {
          attackTell.transform.localScale = Vector3.one * source.unit.data.size.x;
        }
        else {
          // The attack range is treated as a radius and doubled, so a range of 1.5 gives a uniform
          // scale of 3.
          attackTell.transform.localScale = Vector3.one * source.unit.data.attackRange * 2.0f;
        }
        
        e.ReplaceAttackTell(attackTell);
      }
    }
  }

  /// <summary>
  /// Only empty placeholders pass; once ReplaceAttackTell stores an instance, a later trigger on
  /// the same entity is filtered out.
  /// </summary>
  protected override bool Filter(CombatEntity entity) => entity.hasAttackTell && entity.attackTell.value == null;

  protected override ICollector<CombatEntity> GetTrigger(IContext<CombatEntity> context) =>
    context.CreateCollector(CombatMatcher.AttackTell);
}
