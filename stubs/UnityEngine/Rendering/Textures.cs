// Stand-in for the Unity engine (headless): sprites, textures, materials and shaders as blank placeholders (no pixels).
using System.Collections.Generic;

namespace UnityEngine {
    /// <summary>
    /// Textures, sprites, shaders and materials hold no pixels or GPU state. Materials and property
    /// blocks keep values in dictionaries keyed by ids from Shader.PropertyToID, which hands out 1,
    /// 2, 3 and so on in first-asked order.
    /// </summary>
    public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }
    public enum TextureWrapMode { Repeat = 0, Clamp = 1, Mirror = 2, MirrorOnce = 3 }
    public enum RenderTextureFormat { ARGB32 = 0, Depth = 1, ARGBHalf = 2, Default = 7 }

    public class Texture : Object {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
        public TextureWrapMode wrapMode { get; set; }
    }

    public sealed class Texture2D : Texture {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public void Apply() { }
    }

    public sealed class RenderTexture : Texture {
        public RenderTexture(int width, int height, int depth) : this(width, height, depth, RenderTextureFormat.Default) { }

        public RenderTexture(int width, int height, int depth, RenderTextureFormat format) {
            this.width = width;
            this.height = height;
            this.depth = depth;
            this.format = format;
        }

        public int depth { get; set; }
        public RenderTextureFormat format { get; set; }
        public bool IsCreated() => created;
        /// <summary>
        /// Create and Release only flip a flag; no texture memory is allocated.
        /// </summary>
        public bool Create() => created = true;
        public void Release() => created = false;
        bool created;
    }

    public sealed class Sprite : Object {
        Sprite() { }

        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Rect textureRect => rect;
        /// <summary>In pixels from the rect's lower-left corner.</summary>
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; } = 100f;

        /// <summary>In local units around the pivot.</summary>
        public Bounds bounds => new Bounds(
            new Vector3((rect.width * 0.5f - pivot.x) / pixelsPerUnit, (rect.height * 0.5f - pivot.y) / pixelsPerUnit, 0f),
            new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0f));

        /// <summary>pivot is relative (0..1) as in Unity; the sprite keeps it in pixels.</summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f) =>
            new Sprite { texture = texture, rect = rect, pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height), pixelsPerUnit = pixelsPerUnit };
    }

    public sealed class Shader : Object {
        static readonly Dictionary<string, int> ids = new Dictionary<string, int>();
        static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

        Shader() { }

        /// <summary>A placeholder shader of this name (the same one for the same name).</summary>
        public static Shader Find(string name) {
            // Any name gives a shader, and the same instance for the same name, unlike Unity,
            // where Shader.Find returns null for a name it does not know.
            if (!shaders.TryGetValue(name, out var shader)) shaders[name] = shader = new Shader { name = name };
            return shader;
        }

        public static int PropertyToID(string name) {
            if (!ids.TryGetValue(name, out int id)) ids[name] = id = ids.Count + 1;
            return id;
        }
    }

    /// <summary>Keeps the values set on it by property id; nothing is drawn.</summary>
    public class Material : Object {
        readonly Dictionary<int, object> values = new Dictionary<int, object>();
        readonly HashSet<string> keywords = new HashSet<string>();

        public Material(Shader shader) { this.shader = shader; }

        public Material(Material source) {
            shader = source.shader;
            name = source.name;
            foreach (var pair in source.values) values[pair.Key] = pair.Value;
            keywords.UnionWith(source.keywords);
        }

        public Shader shader { get; set; }
        public int renderQueue { get; set; } = 2000;
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
        public Vector2 mainTextureOffset { get => GetTextureOffset("_MainTex"); set => SetTextureOffset("_MainTex", value); }

        /// <summary>
        /// This is true only for properties set on this material or copied from its source, unlike
        /// Unity, which answers from the shader's properties.
        /// </summary>
        public bool HasProperty(string name) => values.ContainsKey(Shader.PropertyToID(name));
        public bool HasProperty(int nameID) => values.ContainsKey(nameID);

        public void SetFloat(string name, float value) => values[Shader.PropertyToID(name)] = value;
        public void SetFloat(int nameID, float value) => values[nameID] = value;
        public float GetFloat(string name) => Get(Shader.PropertyToID(name), 0f);
        public float GetFloat(int nameID) => Get(nameID, 0f);
        public void SetInt(string name, int value) => SetFloat(name, value);
        public void SetInt(int nameID, int value) => SetFloat(nameID, value);
        public int GetInt(string name) => (int)GetFloat(name);
        public int GetInt(int nameID) => (int)GetFloat(nameID);
        public void SetColor(string name, Color value) => values[Shader.PropertyToID(name)] = value;
        public void SetColor(int nameID, Color value) => values[nameID] = value;
        public Color GetColor(string name) => Get(Shader.PropertyToID(name), Color.white);
        public Color GetColor(int nameID) => Get(nameID, Color.white);
        public void SetTexture(string name, Texture value) => values[Shader.PropertyToID(name)] = value;
        public void SetTexture(int nameID, Texture value) => values[nameID] = value;
        public Texture GetTexture(string name) => Get<Texture>(Shader.PropertyToID(name), null);
        public Texture GetTexture(int nameID) => Get<Texture>(nameID, null);
        public void SetTextureOffset(string name, Vector2 value) => values[Shader.PropertyToID(name + "_ST.offset")] = value;
        /// <summary>
        /// The int overload stores the value under the negated id, a different key from the one the
        /// string overloads use. So GetTextureOffset(name) does not see it, unlike Unity, where
        /// both overloads reach the same property.
        /// </summary>
        public void SetTextureOffset(int nameID, Vector2 value) => values[-nameID] = value;
        public Vector2 GetTextureOffset(string name) => Get(Shader.PropertyToID(name + "_ST.offset"), Vector2.zero);
        public void EnableKeyword(string keyword) => keywords.Add(keyword);
        public void DisableKeyword(string keyword) => keywords.Remove(keyword);
        public bool IsKeywordEnabled(string keyword) => keywords.Contains(keyword);

        T Get<T>(int id, T fallback) => values.TryGetValue(id, out var v) && v is T t ? t : fallback;
    }

    public sealed class MaterialPropertyBlock {
        readonly Dictionary<int, object> values = new Dictionary<int, object>();

        public bool isEmpty => values.Count == 0;
        public void Clear() => values.Clear();
        public void SetFloat(string name, float value) => values[Shader.PropertyToID(name)] = value;
        public void SetFloat(int nameID, float value) => values[nameID] = value;
        public float GetFloat(string name) => GetFloat(Shader.PropertyToID(name));
        public float GetFloat(int nameID) => values.TryGetValue(nameID, out var v) && v is float f ? f : 0f;
        public void SetColor(string name, Color value) => values[Shader.PropertyToID(name)] = value;
        public void SetColor(int nameID, Color value) => values[nameID] = value;
        public Color GetColor(string name) => GetColor(Shader.PropertyToID(name));
        public Color GetColor(int nameID) => values.TryGetValue(nameID, out var v) && v is Color c ? c : default(Color);
        public void SetTexture(string name, Texture value) => values[Shader.PropertyToID(name)] = value;
        public void SetTexture(int nameID, Texture value) => values[nameID] = value;

        internal void CopyFrom(MaterialPropertyBlock other) {
            values.Clear();
            foreach (var pair in other.values) values[pair.Key] = pair.Value;
        }
    }
}
