using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    /// <summary>
    /// Lets a component replace the camera size outright; SOOrder sets its place among other size
    /// overriders.
    /// </summary>
    public interface ISizeOverrider
    {		
        // The updated order
        int SOOrder { get; set; }

        /// <summary>
        /// Overrides size.
        /// </summary>
        /// <param name="deltaTime">Delta time.</param>
        /// <param name="originalSize">Original size.</param>
        float OverrideSize(float deltaTime, float originalSize);
    }
}
