/*
 * Bundles the view-side systems into one feature in run order. The order is: unit animator and
 * view controller updates, attack cancelling, floating texts, VFX, spells, camera, attack tells,
 * projectiles, UI, view state, view teardown, camera target switching and music.
 */
using Entitas;

public sealed class ViewSystems : Feature
{
    public ViewSystems(Contexts contexts)
    {
        // Entitas runs a feature's systems in the order they are added, so animator parameters are
        // set before each view controller's own update in the same frame.
        Add(new RenderUnitAnimatorSystem(contexts));
        Add(new UpdateUnitViewControllerSystem(contexts));
        Add(new CancelAttackAnimationSystem(contexts));

        // Combat Text
        Add(new CombatTextSystem(contexts));
        Add(new GoldTextSystem(contexts));
        Add(new ExpTextSystem(contexts));
        Add(new HealTextSystem(contexts));
        Add(new ManaTextSystem(contexts));
        Add(new CatNapTextSystem(contexts));

        // VFX
        Add(new CreateVFXSystem(contexts));
        Add(new VFXFollowTargetSystem(contexts));
        Add(new CreateHitVFXSystem(contexts));

        // Spells
        Add(new CreateSpellVFXSystem(contexts));
        Add(new UpdateSpellViewControllerSystem(contexts));

        // Camera
        Add(new CameraSystems(contexts));

        // Attack Tells
        Add(new CreateAttackTellSystem(contexts));
        Add(new UpdateAttackTellProgress(contexts));

        // Projectiles
        Add(new ProjectileViewSystems(contexts));

        Add(new UISystems(contexts));

        // View state reactions are processed before the view controller teardown system runs in
        // the same frame.
        Add(new UpdateViewStateSystem(contexts));
        Add(new DestroyUnitViewControllerSystem(contexts));
        Add(new SwitchCameraTargetSystem(contexts));

        Add(new UpdateBGMSystem(contexts));
    }
}
