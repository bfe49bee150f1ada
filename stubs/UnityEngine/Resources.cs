// Stand-in for the Unity engine: assets. Resources.Load reads the folder Resources next to the
// running assembly; a component or prefab there has no file and is a blank placeholder.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace UnityEngine
{
    public static class Resources
    {
        internal static readonly Dictionary<(string, Type), Object> s_assets = new Dictionary<(string, Type), Object>();

        /// <summary>
        /// TextAsset: path.json, .txt or .bytes. ScriptableObject: its serialized fields from path.json.
        /// Sprite: path.png. Component or GameObject: a blank placeholder (an inactive template to
        /// Instantiate), with the serialized fields path.json gives, if any. Null otherwise. The same
        /// path gives the same asset.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        public static Object Load(string path, Type type)
        {
            Object asset;
            if (!s_assets.TryGetValue((path, type), out asset))
            {
                asset = Create(path, type);
                if (asset is null)
                {
                    return null;
                }
                s_assets[(path, type)] = asset;
            }
            return asset;
        }

        internal static string FilePath(string path)
        {
            return Path.Combine(AppContext.BaseDirectory, "Resources", path);
        }

        private static Object Create(string path, Type type)
        {
            var file = FilePath(path);
            var name = Path.GetFileName(path);
            if (type == typeof(TextAsset))
            {
                var found = new[] { ".json", ".txt", ".bytes" }.Select(ext => file + ext).FirstOrDefault(File.Exists);
                return found == null ? null : new TextAsset(File.ReadAllBytes(found)) { name = name };
            }
            if (typeof(ScriptableObject).IsAssignableFrom(type))
            {
                if (!File.Exists(file + ".json"))
                {
                    return null;
                }
                var asset = (Object)Activator.CreateInstance(type, true);
                using (var doc = JsonDocument.Parse(File.ReadAllText(file + ".json")))
                {
                    Serializer.Fill(asset, doc.RootElement, null);
                }
                asset.name = name;
                return asset;
            }
            if (type == typeof(Sprite))
            {
                return File.Exists(file + ".png") ? new Sprite { name = name } : null;
            }
            var placeholder = Serializer.Placeholder(type, name, null);
            if (placeholder != null && File.Exists(file + ".json"))
            {
                var root = placeholder as GameObject ?? ((Component)placeholder).gameObject;
                using (var doc = JsonDocument.Parse(File.ReadAllText(file + ".json")))
                {
                    foreach (var component in root.m_components)
                    {
                        Serializer.Fill(component, doc.RootElement, root);
                    }
                }
            }
            return placeholder;
        }
    }

    public class TextAsset : Object
    {
        private readonly byte[] m_bytes;

        internal TextAsset(byte[] bytes)
        {
            m_bytes = bytes;
        }

        public string text { get { return Encoding.UTF8.GetString(m_bytes).TrimStart('\uFEFF'); } }
    }

    public class ScriptableObject : Object
    {
    }

    /// <summary>
    /// Art is not rendered: a sprite is only its name.
    /// </summary>
    public class Sprite : Object
    {
    }

    /// <summary>
    /// In UnityEngine (not UnityEngine.U2D) because scenes/AppSettings.cs names it with only
    /// UnityEngine imported.
    /// </summary>
    public class SpriteAtlas : Object
    {
    }

    /// <summary>
    /// The engine's serializer as far as the stand-in needs it: which fields are serialized, filling
    /// them (from JSON, else blank as a new asset has them) and copying them for Instantiate.
    /// </summary>
    internal static class Serializer
    {
        private static readonly HashSet<Type> s_path = new HashSet<Type>();
        private static readonly Dictionary<Type, FieldInfo[]> s_fields = new Dictionary<Type, FieldInfo[]>();
        private static readonly JsonSerializerOptions s_json = new JsonSerializerOptions { Converters = { new JsonStringEnumConverter() } };

        /// <summary>
        /// Public fields and [SerializeField] ones, not readonly nor [NonSerialized], of a type the
        /// engine serializes.
        /// </summary>
        private static FieldInfo[] Fields(Type type)
        {
            FieldInfo[] fields;
            if (!s_fields.TryGetValue(type, out fields))
            {
                var list = new List<FieldInfo>();
                for (var t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                {
                    list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(f =>
                        !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false)
                        && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && IsData(f.FieldType)));
                }
                s_fields[type] = fields = list.ToArray();
            }
            return fields;
        }

        private static bool IsData(Type t)
        {
            if (t.IsArray)
            {
                return IsData(t.GetElementType());
            }
            if (IsList(t))
            {
                return IsData(t.GetGenericArguments()[0]);
            }
            return typeof(Object).IsAssignableFrom(t) || t.IsPrimitive || t.IsEnum || t == typeof(string)
                || t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && !typeof(Delegate).IsAssignableFrom(t)
                && !(t.Namespace ?? "").StartsWith("System");
        }

        private static bool IsList(Type t)
        {
            return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
        }

        /// <summary>
        /// Sets each serialized field from the JSON property of its name; the rest as the engine
        /// leaves them blank: strings "", arrays and lists empty, serializable classes created,
        /// components and GameObjects (given an owner) placeholder objects named after the field.
        /// </summary>
        internal static void Fill(object target, JsonElement? json, GameObject owner)
        {
            foreach (var field in Fields(target.GetType()))
            {
                JsonElement value;
                var read = json.HasValue && json.Value.ValueKind == JsonValueKind.Object && json.Value.TryGetProperty(field.Name, out value)
                    ? Read(value, field.FieldType, field.Name, owner) : field.GetValue(target);
                field.SetValue(target, Blank(read, field.FieldType, field.Name, owner));
            }
        }

        /// <summary>
        /// An object reference in the data is a blank placeholder named after the field, its own
        /// serialized fields given by the data; a sprite is only its name, as the art is missing.
        /// </summary>
        private static object Read(JsonElement json, Type type, string name, GameObject owner)
        {
            if (type == typeof(Sprite))
            {
                return new Sprite { name = json.GetString() };
            }
            if (typeof(Object).IsAssignableFrom(type))
            {
                var placeholder = owner is null ? null : Placeholder(type, name, owner);
                if (placeholder is Component component)
                {
                    Fill(component, json, component.gameObject);
                }
                return placeholder;
            }
            if (type.IsArray || IsList(type))
            {
                var elementType = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                var items = json.EnumerateArray().Select(e => Read(e, elementType, name, owner)).ToArray();
                var array = Array.CreateInstance(elementType, items.Length);
                Array.Copy(items, array, items.Length);
                return type.IsArray ? array : Activator.CreateInstance(type, array);
            }
            if (type.IsPrimitive || type.IsEnum || type == typeof(string))
            {
                return json.Deserialize(type, s_json);
            }
            var obj = Activator.CreateInstance(type, true);
            Fill(obj, json, owner);
            return obj;
        }

        private static object Blank(object value, Type type, string name, GameObject owner)
        {
            if (value != null)
            {
                return value;
            }
            if (type == typeof(string))
            {
                return "";
            }
            if (type.IsArray)
            {
                return Array.CreateInstance(type.GetElementType(), 0);
            }
            // A type already being filled further up would nest without end: it stays null there.
            if (!s_path.Add(type))
            {
                return null;
            }
            try
            {
                if (typeof(Object).IsAssignableFrom(type))
                {
                    return owner is null ? null : Placeholder(type, name, owner);
                }
                var obj = Activator.CreateInstance(type, true);
                if (!IsList(type))
                {
                    Fill(obj, null, owner);
                }
                return obj;
            }
            finally
            {
                s_path.Remove(type);
            }
        }

        /// <summary>
        /// A blank GameObject, or one carrying a blank component of the type. It is a child of the
        /// owner, except for fields named as prefabs, which stay assets of their own.
        /// </summary>
        internal static Object Placeholder(Type type, string name, GameObject owner)
        {
            if (type == typeof(GameObject))
            {
                return Build(name, Type.EmptyTypes, owner);
            }
            return typeof(Component).IsAssignableFrom(type) && !type.IsAbstract ? Build(name, new[] { type }, owner).Find(type) : null;
        }

        internal static GameObject Build(string name, IEnumerable<Type> types, GameObject owner)
        {
            var go = new GameObject(name, true, true);
            if (owner is not null && name.IndexOf("prefab", StringComparison.OrdinalIgnoreCase) < 0)
            {
                go.transform.Link(owner.transform);
            }
            foreach (var type in types)
            {
                if (go.Find(type) == null)
                {
                    go.AddComponent(type);
                }
            }
            foreach (var component in go.m_components.ToArray())
            {
                bool added = s_path.Add(component.GetType());
                Fill(component, null, go);
                if (added)
                {
                    s_path.Remove(component.GetType());
                }
            }
            return go;
        }

        /// <summary>
        /// The hierarchy of GameObjects and components, as an asset (see GameObject.Activate);
        /// map receives original -> clone.
        /// </summary>
        internal static GameObject Clone(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name, true, source.transform is RectTransform) { m_activeSelf = source.m_activeSelf };
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (var component in source.m_components.Skip(1))
            {
                map[component] = go.Add(component.GetType());
            }
            foreach (var child in source.transform.m_children)
            {
                Clone(child.gameObject, map).transform.Link(go.transform);
            }
            return go;
        }

        internal static void Copy(object source, object target, Dictionary<Object, Object> map)
        {
            foreach (var field in Fields(source.GetType()))
            {
                field.SetValue(target, CopyValue(field.GetValue(source), map));
            }
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value is null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum)
            {
                return value;
            }
            if (value is Object obj)
            {
                Object clone;
                return map.TryGetValue(obj, out clone) ? clone : obj;
            }
            if (value is IList list)
            {
                var items = list.Cast<object>().Select(v => CopyValue(v, map)).ToArray();
                var array = Array.CreateInstance(value is Array ? value.GetType().GetElementType() : value.GetType().GetGenericArguments()[0], items.Length);
                Array.Copy(items, array, items.Length);
                return value is Array ? array : Activator.CreateInstance(value.GetType(), array);
            }
            var copy = Activator.CreateInstance(value.GetType(), true);
            Copy(value, copy, map);
            return copy;
        }
    }
}
