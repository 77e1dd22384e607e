// Stand-in for the Unity engine (headless): renderers and sorting, as blank placeholders that keep their settings.
using System.Collections.Generic;

namespace UnityEngine {
    /// <summary>
    /// Renderers only store settings and materials for other code to read back; nothing is drawn.
    /// </summary>
    public class Renderer : Component {
        [System.NonSerialized] Material instanceMaterial;
        [System.NonSerialized] MaterialPropertyBlock block;

        public bool enabled { get; set; } = true;
        /// <summary>
        /// Here visibility is just being enabled and active in the hierarchy, unlike Unity, where
        /// isVisible means some camera sees the renderer.
        /// </summary>
        public bool isVisible => enabled && gameObject.activeInHierarchy;
        public int sortingLayerID { get; set; }
        public string sortingLayerName { get => SortingLayer.IDToName(sortingLayerID); set => sortingLayerID = SortingLayer.NameToID(value); }
        public int sortingOrder { get; set; }
        public Material sharedMaterial { get; set; }
        /// <summary>
        /// Only one material is kept: the getter returns at most one, and the setter keeps only the
        /// first element, unlike Unity, which keeps every slot.
        /// </summary>
        public Material[] sharedMaterials { get => sharedMaterial == null ? new Material[0] : new[] { sharedMaterial }; set => sharedMaterial = value != null && value.Length > 0 ? value[0] : null; }

        /// <summary>This renderer's own copy of its material (made on first use).</summary>
        public Material material {
            get {
                if (instanceMaterial == null) instanceMaterial = sharedMaterial != null ? new Material(sharedMaterial) : new Material((Shader)null);
                return instanceMaterial;
            }
            set { instanceMaterial = value; sharedMaterial = value; }
        }

        public Material[] materials { get => new[] { material }; set => material = value != null && value.Length > 0 ? value[0] : null; }

        /// <summary>
        /// The base renderer gives a zero-size box at the transform position, unlike Unity, where
        /// bounds cover the drawn geometry.
        /// </summary>
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);

        public void SetPropertyBlock(MaterialPropertyBlock properties) => block = properties;
        public void GetPropertyBlock(MaterialPropertyBlock dest) { if (block != null) dest.CopyFrom(block); else dest.Clear(); }
    }

    public enum SpriteDrawMode { Simple = 0, Sliced = 1, Tiled = 2 }

    public sealed class SpriteRenderer : Renderer {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public bool flipX { get; set; }
        public bool flipY { get; set; }
        public SpriteDrawMode drawMode { get; set; }
        public Vector2 size { get; set; }

        /// <summary>
        /// Rotation, flipX, flipY, drawMode and size are ignored here, unlike Unity; only position
        /// and lossy scale move and stretch the sprite's local bounds.
        /// </summary>
        public override Bounds bounds {
            get {
                if (sprite == null) return base.bounds;
                var b = sprite.bounds;
                var s = transform.lossyScale;
                var center = transform.position + new Vector3(b.center.x * s.x, b.center.y * s.y, 0f);
                return new Bounds(center, new Vector3(Mathf.Abs(b.size.x * s.x), Mathf.Abs(b.size.y * s.y), 0f));
            }
        }
    }

    public sealed class MeshRenderer : Renderer { }

    public sealed class LineRenderer : Renderer {
        Vector3[] positions = new Vector3[0];

        public int positionCount {
            get => positions.Length;
            set { var p = new Vector3[value]; System.Array.Copy(positions, p, System.Math.Min(value, positions.Length)); positions = p; }
        }

        public Color startColor { get; set; } = Color.white;
        public Color endColor { get; set; } = Color.white;
        public float startWidth { get; set; } = 1f;
        public float endWidth { get; set; } = 1f;
        public float widthMultiplier { get; set; } = 1f;
        public bool useWorldSpace { get; set; } = true;
        public bool loop { get; set; }

        /// <summary>Grows the point list when index is past its end (Unity would ignore it; the list here is only kept, not drawn).</summary>
        public void SetPosition(int index, Vector3 position) {
            if (index >= positions.Length) positionCount = index + 1;
            positions[index] = position;
        }

        public Vector3 GetPosition(int index) => positions[index];

        public void SetPositions(Vector3[] positions) {
            positionCount = positions.Length;
            System.Array.Copy(positions, this.positions, positions.Length);
        }

        public int GetPositions(Vector3[] positions) {
            int n = System.Math.Min(positions.Length, this.positions.Length);
            System.Array.Copy(this.positions, positions, n);
            return n;
        }
    }

    public sealed class TrailRenderer : Renderer {
        public Color startColor { get; set; } = Color.white;
        public Color endColor { get; set; } = Color.white;
        public float startWidth { get; set; } = 1f;
        public float endWidth { get; set; } = 1f;
        public float time { get; set; } = 5f;
        public bool emitting { get; set; } = true;
        public void Clear() { }
    }

    /// <summary>The project's sorting layers: the names the game uses get fixed ids (Default is 0); other names get the next id.</summary>
    public struct SortingLayer {
        static readonly List<string> names = new List<string> { "Default", "Terrain", "Water", "Road", "World", "VFX", "CombatText", "Clouds" };

        public int id { get; private set; }
        public string name => IDToName(id);
        public int value => id;

        public static SortingLayer[] layers {
            get {
                var all = new SortingLayer[names.Count];
                for (int i = 0; i < all.Length; i++) all[i] = new SortingLayer { id = i };
                return all;
            }
        }

        public static int NameToID(string name) {
            int index = names.IndexOf(name);
            if (index >= 0) return index;
            names.Add(name);
            return names.Count - 1;
        }

        public static string IDToName(int id) => id >= 0 && id < names.Count ? names[id] : "<unknown layer>";
        public static int GetLayerValueFromID(int id) => id;
        public static int GetLayerValueFromName(string name) => NameToID(name);
        public static bool IsValid(int id) => id >= 0 && id < names.Count;
    }
}

namespace UnityEngine.Rendering {
    public sealed class SortingGroup : Behaviour {
        public int sortingLayerID { get; set; }
        public string sortingLayerName { get => SortingLayer.IDToName(sortingLayerID); set => sortingLayerID = SortingLayer.NameToID(value); }
        public int sortingOrder { get; set; }
    }

}
