using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    /// <summary>
    /// Implemented by components that move the camera target before the main camera move, with
    /// PrMOrder setting their order among other pre-movers.
    /// </summary>
    public interface IPreMover
    {		
        // The updated order
        int PrMOrder { get; set; }

        /// <summary>
        /// Updates position
        /// </summary>
        /// <param name="deltaTime">Delta time.</param>
        void PreMove(float deltaTime);
    }
}
