/*
 * Plays particle presets on request: framework entities that gain a
 * PlayParticleSystemPresetCommand are collected, and each preset is handed to the registered
 * particle system service.
 */
using CatQuest;
using CatQuest.Data;
using Entitas;
using System.Collections.Generic;
using UnityEngine;

public class ParticleSystemServiceSystem : ReactiveSystem<FrameworkEntity>, IInitializeSystem
{
    private FrameworkContext context;
    private IParticleSystemService service;
    public ParticleSystemServiceSystem(Contexts contexts) : base(contexts.framework)
    {
        context = contexts.framework;
    }
    /// <summary>
    /// The service is read in Initialize rather than in the constructor, so
    /// RegisterParticleSystemServiceSystem must have initialized first or the unique component is
    /// absent.
    /// </summary>
    public void Initialize()
    {
        service = context.particleSystemService.value;
    }
    protected override void Execute(List<FrameworkEntity> entities)
    {
        foreach (var e in entities)
        {
            service.Play(e.playParticleSystemPresetCommand.preset);
        }
    }
    protected override bool Filter(FrameworkEntity entity)
    {
        // Entities whose preset is null are skipped and never reach the service.
        return entity.hasPlayParticleSystemPresetCommand && entity.playParticleSystemPresetCommand.preset != null;
    }
    protected override ICollector<FrameworkEntity> GetTrigger(IContext<FrameworkEntity> context) => context.CreateCollector(FrameworkMatcher.PlayParticleSystemPresetCommand);
}
