using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    /// <summary>
    /// Lets a component scale or replace the per-frame zoom delta; SDCOrder sets its place among
    /// other size-delta changers.
    /// </summary>
    public interface ISizeDeltaChanger
    {		
        // The updated order
        int SDCOrder { get; set; }

        /// <summary>
        /// Changes Size Delta
        /// </summary>
        /// <param name="deltaTime">Delta time.</param>
        /// <param name="originalDelta">Original delta.</param>
        float AdjustSize(float deltaTime, float originalDelta);
    }
}
