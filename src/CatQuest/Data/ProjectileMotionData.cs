using CatQuest.Projectiles;
using UnityEngine;

namespace CatQuest.Data
{
    /// <summary>
    /// Flight of a projectile as a sequence of motion phases.
    /// </summary>
    public class ProjectileMotionData : ScriptableObject
    {
        public MotionPhase[] motionPhases;
    }
}
