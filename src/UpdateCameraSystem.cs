/*
 * Each Execute moves the ProCamera2D instance by the unscaled delta time, but only while it is
 * enabled. As a result, camera movement ignores Time.timeScale.
 */
using Entitas;

using UnityEngine;

public class UpdateCameraSystem : IExecuteSystem
{
    public UpdateCameraSystem(Contexts contexts)
    {
        
    }

    public void Execute()
    {
        if (Com.LuisPedroFonseca.ProCamera2D.ProCamera2D.Instance.enabled)
        {
            Com.LuisPedroFonseca.ProCamera2D.ProCamera2D.Instance.Move(Time.unscaledDeltaTime);
        }
    }
}
