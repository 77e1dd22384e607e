// Stand-in for the Entitas ECS framework (Unity part): EntityLink ties a GameObject to an entity.
using UnityEngine;

namespace Entitas.Unity {

    public class EntityLink : MonoBehaviour {
        public IEntity entity { get; private set; }

        public void Link(IEntity entity) {
            this.entity = entity;
        }

        public void Unlink() {
            entity = null;
        }
    }

    public static class EntityLinkExtension {
        /// <summary>The GameObject's EntityLink, or null when it was never linked.</summary>
        public static EntityLink GetEntityLink(this GameObject gameObject) {
            return gameObject.GetComponent<EntityLink>();
        }

        /// <summary>Adds the EntityLink on first use.</summary>
        public static EntityLink Link(this GameObject gameObject, IEntity entity) {
            var link = gameObject.GetEntityLink();
            if (link == null) {
                link = gameObject.AddComponent<EntityLink>();
            }
            link.Link(entity);
            return link;
        }

        public static void Unlink(this GameObject gameObject) {
            gameObject.GetEntityLink().Unlink();
        }
    }
}
