using UnityEngine.AI;
using Viking.Logic;

// Systems only concerned with the Logic data set:
public class UnitLogicSystems : Feature {
    /// <summary>
    /// Holds only the logic-side spawn setup, so it can run without the view systems.
    /// </summary>
    public UnitLogicSystems(Contexts contexts) : base() {
        Add(new SpawnUnitSystem(contexts));
        Add(new CreateUnitSpawnerSystem(contexts));
    }
}
