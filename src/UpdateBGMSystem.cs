using Com.LuisPedroFonseca.ProCamera2D;
using DG.Tweening;
using Entitas;
using UnityEngine;

/// <summary>
/// Updates Player's BGM depending on the player's region
/// </summary>
public class UpdateBGMSystem : IExecuteSystem
{
    public UpdateBGMSystem(Contexts contexts)
    {
        isStoppingBGM = false;
        this.audio = contexts.audio;
    }

    public void Execute()
    {
        // Do not do anything else if we're not in the overworld.
        if (Contexts.sharedInstance.gameState.environment.value != CQ2.Environment.Desert &&
            Contexts.sharedInstance.gameState.environment.value != CQ2.Environment.Ice) return;

        // Both player entities are assumed to exist here.
        var p1 = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);
        var p2 = Contexts.sharedInstance.game.GetEntityWithPlayerId(1);
        // Do nothing if either cat is dead.
        if (p1.isKilled || p2.isKilled) return;
        
        // Recalculate ProCamera2D targets
        ProCamera2D.Instance.RecalculateTargetsMidPoint();
        
        // Determine new region.
        var newRegion = ProCamera2D.Instance.TargetsMidPoint.y < 0 ? CQ2.Environment.Ice : CQ2.Environment.Desert;
        

        if (Contexts.sharedInstance.gameState.environment.value != newRegion)
        {
            // Update current region.
            Contexts.sharedInstance.gameState.ReplaceEnvironment(newRegion);
            // The region name is passed as the idle animation name, so the enum names must match
            // those animation names.
            Contexts.sharedInstance.audio.ReplaceChromaIdleAnimationName(newRegion.ToString());
            
            // Check Lupus Empire Achievement when the players enter the Desert.
            if (newRegion == CQ2.Environment.Desert)
            {
                AchievementSystem.checkAchievement.Invoke(AchievementID.TheLupusEmpire);
            }

            // Track to prevent double-stopping.
            if (isStoppingBGM) return;

            // Sequence Stop > Play new BGM for the new region.
            DOTween.Sequence()
                .AppendCallback(() =>
                {
                    isStoppingBGM = true;
                    audio.StopBGM(2);
                })
                .AppendInterval(2.1f)
                .AppendCallback(() =>
                {
                    isStoppingBGM = false;
                    audio.CreateBGM(Contexts.sharedInstance.config.gameConfig.value.sounds
                        .environmentSpecificOverworld);
                });
        }
    }
    
    private readonly IGroup<GameEntity> players;
    bool isStoppingBGM;
    readonly AudioContext audio;
}
