/*
 * Feature whose only child is CreateUnitViewControllerSystem.
 */
using Viking.Logic;

public class UnitViewSystems : Feature {
    public UnitViewSystems(Contexts contexts) : base() {
        Add(new CreateUnitViewControllerSystem(contexts));
    }
}
