/*
 * Each frame, passes the GUI's global showTrackers setting to every target tracker, then runs that
 * tracker's own update only if its internalOn state is set after that call.
 */
using Entitas;
using UnityEngine;

public class TargetTrackerUpdateSystem : IExecuteSystem
{
    GUIContext gui;

    IGroup<GUIEntity> activeTrackers;

    public TargetTrackerUpdateSystem(Contexts contexts) 
    {
        gui = contexts.gUI;

        activeTrackers = gui.GetGroup(GUIMatcher.TargetTracker);
    }

    public void Execute()
    {
        foreach(GUIEntity e in activeTrackers)
        {
            TargetTrackerViewController t = e.targetTracker.value;
            t.UpdateWithGlobalState(gui.gUIBase.value.showTrackers);

            if(t.internalOn)
            {
                t.OnUpdate();
            }
        }
    }
}
