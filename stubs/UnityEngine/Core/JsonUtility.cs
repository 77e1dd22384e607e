// Stand-in for the Unity engine (headless): JsonUtility with the engine's field rules, and Resources.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Public and [SerializeField] fields; nested [Serializable] classes and structs, List&lt;T&gt; and arrays,
    /// enums as numbers (names are read too); no properties, dictionaries or static fields. Engine objects are
    /// written as their instance id and left untouched when read, except that a ScriptableObject field given
    /// as a JSON object (the data files' entries) is read into a new instance.
    /// </summary>
    public static class JsonUtility
    {
        public static string ToJson(object obj) => ToJson(obj, false);

        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null) return "";
            using var stream = new MemoryStream();
            using (var writer = new Utf8JsonWriter(stream, new JsonWriterOptions {
                Indented = prettyPrint, Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping })) {
                WriteObject(writer, obj, 0);
            }
            return Encoding.UTF8.GetString(stream.ToArray());
        }

        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));

        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json)) return null;
            if (typeof(Object).IsAssignableFrom(type)) throw new ArgumentException("Cannot deserialize JSON to new instances of type '" + type.Name + ".'");
            object obj = SerializedFields.New(type);
            using var doc = JsonDocument.Parse(json);
            return ReadFields(doc.RootElement, obj, 0);
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            if (string.IsNullOrEmpty(json) || objectToOverwrite == null) return;
            using var doc = JsonDocument.Parse(json);
            ReadFields(doc.RootElement, objectToOverwrite, 0);
        }

        // --- writing ---

        static void WriteObject(Utf8JsonWriter w, object obj, int depth)
        {
            w.WriteStartObject();
            if (depth <= 10) {
                foreach (FieldInfo f in SerializedFields.Of(obj.GetType())) {
                    if (!SerializedFields.IsSerializable(f.FieldType)) continue;
                    w.WritePropertyName(f.Name);
                    WriteValue(w, f.GetValue(obj), f.FieldType, depth);
                }
            }
            w.WriteEndObject();
        }

        static void WriteValue(Utf8JsonWriter w, object value, Type type, int depth)
        {
            if (typeof(Object).IsAssignableFrom(type)) {
                w.WriteStartObject();
                w.WriteNumber("instanceID", value is Object o && o ? o.GetInstanceID() : 0);
                w.WriteEndObject();
                return;
            }
            if (type == typeof(string)) { w.WriteStringValue((string)value ?? ""); return; }
            if (type.IsEnum) { w.WriteNumberValue(Convert.ToInt64(value)); return; }
            if (type == typeof(bool)) { w.WriteBooleanValue((bool)value); return; }
            if (type == typeof(float)) { WriteFloat(w, (float)value); return; }
            if (type == typeof(double)) { w.WriteNumberValue((double)value); return; }
            if (type == typeof(char)) { w.WriteNumberValue((char)value); return; }
            if (type == typeof(ulong)) { w.WriteNumberValue((ulong)value); return; }
            if (type.IsPrimitive) { w.WriteNumberValue(Convert.ToInt64(value)); return; }
            if (type.IsArray || SerializedFields.IsList(type)) {
                Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                w.WriteStartArray();
                if (value != null) {
                    foreach (object item in (IEnumerable)value) WriteValue(w, item, element, depth + 1);
                }
                w.WriteEndArray();
                return;
            }
            WriteObject(w, value ?? SerializedFields.New(type), depth + 1);
        }

        static void WriteFloat(Utf8JsonWriter w, float f)
        {
            if (float.IsNaN(f) || float.IsInfinity(f)) w.WriteNumberValue(0);
            else w.WriteRawValue(f.ToString("R", CultureInfo.InvariantCulture));
        }

        // --- reading ---

        static readonly Dictionary<string, ScriptableObject> namedAssets = new Dictionary<string, ScriptableObject>();

        static object ReadFields(JsonElement e, object obj, int depth)
        {
            if (e.ValueKind != JsonValueKind.Object || depth > 10) return obj;
            foreach (FieldInfo f in SerializedFields.Of(obj.GetType())) {
                if (!SerializedFields.IsSerializable(f.FieldType)) continue;
                if (!e.TryGetProperty(f.Name, out JsonElement v)) continue;
                f.SetValue(obj, ReadValue(v, f.FieldType, f.GetValue(obj), depth));
            }
            return obj;
        }

        static object ReadValue(JsonElement v, Type type, object current, int depth)
        {
            if (typeof(Object).IsAssignableFrom(type)) {
                if (!typeof(ScriptableObject).IsAssignableFrom(type) || type.IsAbstract || v.ValueKind != JsonValueKind.Object
                    || v.TryGetProperty("instanceID", out _)) return current;
                // An asset named by "m_Name" is one object wherever it is referenced.
                string assetName = v.TryGetProperty("m_Name", out JsonElement n) ? n.GetString() : null;
                if (assetName != null && namedAssets.TryGetValue(assetName, out ScriptableObject known) && type.IsInstanceOfType(known)) return known;
                ScriptableObject so = ScriptableObject.CreateRaw(type);
                if (assetName != null) { so.name = assetName; namedAssets[assetName] = so; }
                ReadFields(v, so, depth + 1);
                so.Wake();
                return so;
            }
            if (type == typeof(string)) return v.ValueKind == JsonValueKind.String ? v.GetString() : current;
            if (type.IsEnum) {
                if (v.ValueKind == JsonValueKind.Number) return Enum.ToObject(type, v.GetInt64());
                if (v.ValueKind == JsonValueKind.String) return Enum.Parse(type, v.GetString());
                return current;
            }
            if (type == typeof(bool)) return v.ValueKind == JsonValueKind.True || (v.ValueKind == JsonValueKind.Number && v.GetDouble() != 0);
            if (type == typeof(char)) return (char)v.GetInt32();
            if (type.IsPrimitive) {
                if (v.ValueKind != JsonValueKind.Number) return current;
                if (type == typeof(float)) return v.GetSingle();
                if (type == typeof(double)) return v.GetDouble();
                return Convert.ChangeType(v.GetDouble(), type, CultureInfo.InvariantCulture);
            }
            if (type.IsArray || SerializedFields.IsList(type)) {
                if (v.ValueKind != JsonValueKind.Array) return current;
                Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                var items = new List<object>();
                foreach (JsonElement item in v.EnumerateArray()) {
                    items.Add(ReadValue(item, element, element.IsValueType ? Activator.CreateInstance(element) : null, depth + 1));
                }
                if (type.IsArray) {
                    var array = Array.CreateInstance(element, items.Count);
                    for (int i = 0; i < items.Count; i++) array.SetValue(items[i], i);
                    return array;
                }
                var list = (IList)SerializedFields.New(type);
                foreach (object item in items) list.Add(item);
                return list;
            }
            object target = current ?? SerializedFields.New(type);
            return ReadFields(v, target, depth + 1);
        }
    }

    /// <summary>Reads Resources/&lt;path&gt;.json beside the game assembly; an asset is loaded once and kept.</summary>
    public static class Resources
    {
        static readonly Dictionary<(string, Type), Object> loaded = new Dictionary<(string, Type), Object>();

        /// <summary>
        /// Unity loads assets built into the player from Resources folders, whereas this stub reads
        /// only a "&lt;path&gt;.json" file in a Resources folder under the application's base
        /// directory.
        /// </summary>
        static string FileOf(string path) => Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");

        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));

        /// <summary>Untyped: a prefab GameObject.</summary>
        public static Object Load(string path) => Load(path, typeof(GameObject));

        /// <summary>
        /// When no type is given, this stub always builds a prefab GameObject, whereas Unity
        /// returns whatever asset sits at the path. A GameObject or Object request parses the file
        /// as components keyed by type name. A TextAsset request keeps the raw text. A
        /// ScriptableObject request is filled from the JSON and then woken.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (loaded.TryGetValue((path, systemTypeInstance), out Object cached) && cached) return cached;
            string file = FileOf(path);
            if (!File.Exists(file)) return null;
            string json = File.ReadAllText(file);
            string name = Path.GetFileName(path);
            Object asset;
            if (systemTypeInstance == typeof(GameObject) || systemTypeInstance == typeof(Object)) {
                asset = Prefab(name, json);
            } else if (systemTypeInstance == typeof(TextAsset)) {
                asset = new TextAsset(json);
            } else if (typeof(ScriptableObject).IsAssignableFrom(systemTypeInstance)) {
                ScriptableObject so = ScriptableObject.CreateRaw(systemTypeInstance);
                JsonUtility.FromJsonOverwrite(json, so);
                so.Wake();
                asset = so;
            } else {
                asset = (Object)SerializedFields.New(systemTypeInstance);
                JsonUtility.FromJsonOverwrite(json, asset);
            }
            asset.name = name;
            loaded[(path, systemTypeInstance)] = asset;
            return asset;
        }

        /// <summary>A prefab: each property of its file names a component by its full type name and holds that component's fields.</summary>
        static GameObject Prefab(string name, string json)
        {
            GameObject prefab = GameObject.CreatePrefab(name);
            using var doc = JsonDocument.Parse(json);
            foreach (JsonProperty component in doc.RootElement.EnumerateObject()) {
                Type type = null;
                foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies()) type ??= assembly.GetType(component.Name);
                JsonUtility.FromJsonOverwrite(component.Value.GetRawText(), prefab.AddComponent(type));
            }
            return prefab;
        }
    }
}
