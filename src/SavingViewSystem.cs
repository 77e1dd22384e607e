/*
 * Shows the GUI saving panel on each frame where at least one entity holds a catnap command.
 */
using Entitas;


public class SavingViewSystem : IExecuteSystem {
    IGroup<GameEntity> catnappers;

    public SavingViewSystem(Contexts contexts) {
        catnappers = contexts.game.GetGroup(GameMatcher.CatnapCommand);
    }

    public void Execute() {
        if (catnappers.count > 0) {
            Contexts.sharedInstance.gUI.gUIBase.value.ShowSavingPanel();
        }
    }
}
