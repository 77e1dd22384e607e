/*
 * Game-context components that link an entity to another entity it follows, and to VFX data plus
 * its live view.
 */
using CatQuest;
using CatQuest.Data;
using Entitas;

namespace CatQuest
{
    [Game]
    public sealed class FollowTargetComponent : IComponent
    {
        public GameEntity value;
    }

    [Game]
    public sealed class VFXComponent : IComponent
    {
        public VFXData data;
        public VFX view;
    }
}
