/*
 * Drives the GUI base and the world UI through the system lifecycle. On initialize it hides the
 * HUD and then initializes both; it executes both each frame; on teardown it tears both down and
 * removes the HUD-visible listener.
 */
using Entitas;

public class GUISystem : IInitializeSystem, IExecuteSystem, ITearDownSystem
{
    GUIContext gUIContext;
    GUIBase gUI;
    WorldUIViewController worldUI;

    public GUISystem(Contexts contexts)
    {
        gUIContext = contexts.gUI;
        // Both UI objects are read from the GUI context at construction, so they must be set there
        // before this system is built.
        gUI = contexts.gUI.gUIBase.value;
        worldUI = gUIContext.worldUIViewController.value;
    }
    
    public void Initialize()
    {
        gUIContext.ReplaceHUDVisible(false);

        gUI.Initialize();
        worldUI.Initialize();
    }
    
    public void Execute()
    {
        gUI.Execute();
        worldUI.Execute();
    }

    public void TearDown()
    {
        gUI.TearDown();
        worldUI.TearDown();
        gUIContext.hUDVisibleEntity.RemoveHUDVisibleListener ();
    }
}
