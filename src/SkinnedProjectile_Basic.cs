/*
 * Applies projectile and shadow sprites from the skin data for the current game-state environment.
 * Grassland uses the base sprites, Desert uses the desert ones, and every other environment uses
 * the dungeon ones.
 */
using UnityEngine;
using CatQuest.Data;

public class SkinnedProjectile_Basic: Skin<ProjectileSkinData_Basic>
{
    public SpriteRenderer   spriteRenderer;
    public SpriteRenderer   shadowRenderer;
    protected override void OnSkinChanged()
    {
        if (Contexts.sharedInstance.gameState.environment.value == CQ2.Environment.Grassland)
        {
            spriteRenderer.sprite       = skinData.projectile;
            shadowRenderer.sprite       = skinData.shadow;
        }
        else if (Contexts.sharedInstance.gameState.environment.value == CQ2.Environment.Desert)
        {
            // Projectile sprites fall back to the base sprite when the variant is null; shadow
            // sprites have no fallback.
            spriteRenderer.sprite       = skinData.desertProjectile ?? skinData.projectile;
            shadowRenderer.sprite       = skinData.desertShadow;
        }
        else
        {
            spriteRenderer.sprite       = skinData.dungeonProjectile ?? skinData.projectile;
            shadowRenderer.sprite       = skinData.dungeonShadow;
        }
    }
}
