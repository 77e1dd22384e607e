/*
 * Serializable settings for one phase of projectile motion: the driver type, speed and
 * acceleration values with ranges and limits, yaw variance bounds, timing values and a throw
 * direction.
 */
using UnityEngine;

namespace CatQuest.Projectiles
{
    [System.Serializable]
    public class MotionPhase
    {
        public MotionDriverType driver;

        public float acceleration;
        public float accelerationRange;
        public float speed;
        public float speedRange;
        public float minSpeed;
        public float maxSpeed;
        public float timeout;

        [Tooltip("Throw Variance (Yaw) Clockwise Max")]
        public float positiveMaximum;

        [Tooltip("Throw Variance (Yaw) CounterClockwise Max")]
        public float negativeMaximum;

        [Tooltip("Throw Variance (Yaw) Clockwise Min")]
        public float positiveMinimum;

        [Tooltip("Throw Variance (Yaw) CounterClockwise Min")]
        public float negativeMinimum;

        public float blendAt;
        public float stopAt;

        private bool IsThrowDriver() => driver == MotionDriverType.Throw;

        #region Throw Driver
        /// <summary>
        /// throwVector defaults to Vector3.forward, the positive Z axis.
        /// </summary>
        [Space]
        public Vector3 throwVector = Vector3.forward;
        #endregion
    }
}
