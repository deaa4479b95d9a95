// Stand-in for the Unity engine (UnityEngine): Resources read from JSON prefabs and assets, text files and blank placeholders; JsonUtility.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly (string ext, Type type)[] kinds =
        {
            (".prefab", typeof(GameObject)), (".asset", typeof(ScriptableObject)), (".asset", typeof(Mesh)),
            (".json", typeof(TextAsset)), (".txt", typeof(TextAsset)), (".bytes", typeof(TextAsset)),
            (".wav", typeof(AudioClip)), (".ogg", typeof(AudioClip)), (".mp3", typeof(AudioClip)),
            (".png", typeof(Texture2D)), (".jpg", typeof(Texture2D)), (".obj", typeof(Mesh)), (".fbx", typeof(Mesh))
        };

        internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        /// <summary>
        /// Nothing is freed here and the Load cache keeps every object, where Unity unloads assets
        /// no longer referenced.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }

        internal static Object Load(string path, Type type)
        {
            string key = path + "|" + type.FullName;
            if (cache.TryGetValue(key, out var cached))
                return cached;
            foreach (var kind in kinds)
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + kind.ext);
                bool fits = type.IsAssignableFrom(kind.type) || kind.type == typeof(ScriptableObject) && kind.type.IsAssignableFrom(type);
                if (!fits || !File.Exists(file))
                    continue;
                Object loaded;
                if (kind.type == typeof(GameObject))
                    loaded = Json.Prefab(File.ReadAllText(file));
                else if (kind.type == typeof(ScriptableObject))
                    loaded = Json.Asset(File.ReadAllText(file), type);
                else if (kind.type == typeof(TextAsset))
                    loaded = new TextAsset { content = File.ReadAllText(file) };
                else
                    loaded = (Object)Activator.CreateInstance(kind.type);
                loaded.name = loaded.name ?? Path.GetFileName(path);
                return cache[key] = loaded;
            }
            return null;
        }
    }

    public static class JsonUtility
    {
        public static T FromJson<T>(string json)
        {
            using (var doc = Json.Parse(json))
                return (T)Json.Read(doc.RootElement, typeof(T), null, true, null);
        }
    }

    // Fills objects from JSON by field name, as the engine's serializer does for assets, prefabs and JsonUtility.
    internal static class Json
    {
        const BindingFlags Fields = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        internal static JsonDocument Parse(string json)
        {
            return JsonDocument.Parse(json, new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true });
        }

        internal static Type FindType(string name)
        {
            if (!types.TryGetValue(name, out var found))
            {
                var game = typeof(Json).Assembly;
                foreach (var a in new[] { game }.Concat(AppDomain.CurrentDomain.GetAssemblies()))
                    foreach (var t in found == null ? a.GetTypes() : Type.EmptyTypes)
                        if (t.FullName == name || t.Name == name && found == null)
                            found = t;
                types[name] = found ?? throw new TypeLoadException("No type " + name);
            }
            return found;
        }

        internal static ScriptableObject Asset(string json, Type type)
        {
            using (var doc = Parse(json))
            {
                if (doc.RootElement.TryGetProperty("$type", out var name))
                    type = FindType(name.GetString());
                var so = ScriptableObject.CreateInstance(type);
                // Assets and prefabs are filled with serializedOnly false, so private fields
                // without SerializeField and writable public properties get values too, which
                // Unity's serializer never sets.
                Fill(so, doc.RootElement, false, null);
                return so;
            }
        }

        internal static GameObject Prefab(string json)
        {
            using (var doc = Parse(json))
            {
                var pending = new List<(Component, JsonElement)>();
                var root = Build(doc.RootElement, null, pending);
                // Fields are set only once the whole tree is built, so a "#/" reference can name
                // any object in it, including later siblings and children.
                foreach (var (c, e) in pending)
                    Fill(c, e, false, root);
                return root;
            }
        }

        static GameObject Build(JsonElement e, Transform parent, List<(Component, JsonElement)> pending)
        {
            var comps = new List<JsonElement>();
            if (e.TryGetProperty("components", out var list))
                comps.AddRange(list.EnumerateArray());
            var transformType = typeof(Transform);
            foreach (var c in comps)
                if (typeof(Transform).IsAssignableFrom(FindType(c.GetProperty("type").GetString())))
                    transformType = FindType(c.GetProperty("type").GetString());
            var go = new GameObject(e.TryGetProperty("name", out var name) ? name.GetString() : "GameObject", false, transformType);
            if (e.TryGetProperty("active", out var active))
                go.isActive = active.GetBoolean();
            if (e.TryGetProperty("tag", out var tag))
                go.tag = tag.GetString();
            if (parent != null)
            {
                go.transform.parentTransform = parent;
                parent.children.Add(go.transform);
            }
            foreach (var c in comps)
            {
                var type = FindType(c.GetProperty("type").GetString());
                pending.Add((typeof(Transform).IsAssignableFrom(type) ? go.transform : go.Attach(type), c));
            }
            if (e.TryGetProperty("children", out var children))
                foreach (var child in children.EnumerateArray())
                    Build(child, go.transform, pending);
            return go;
        }

        static object Resolve(GameObject root, string path, Type type)
        {
            // Unity's files link objects by file ID; here "#/" plus a Find path from the root
            // names the target, "#/" alone names the root, and the first component of the wanted
            // type is taken.
            var t = path.Length > 2 ? root.transform.Find(path.Substring(2)) : root.transform;
            if (t == null || type.IsAssignableFrom(typeof(GameObject)))
                return t?.gameObject;
            return t.gameObject.components.Find(type.IsInstanceOfType);
        }

        static FieldInfo FindField(Type type, string name)
        {
            for (var t = type; t != null; t = t.BaseType)
            {
                var f = t.GetField(name, Fields);
                if (f != null)
                    return f;
            }
            return null;
        }

        static bool Serialized(FieldInfo f)
        {
            return (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsNotSerialized;
        }

        static void Fill(object target, JsonElement e, bool serializedOnly, GameObject root)
        {
            foreach (var p in e.EnumerateObject())
            {
                if (p.Name == "$type" || p.Name == "type" && target is Component)
                    continue;
                var f = FindField(target.GetType(), p.Name);
                if (f != null && (!serializedOnly || Serialized(f)))
                    f.SetValue(target, Read(p.Value, f.FieldType, f.GetValue(target), serializedOnly, root));
                var prop = f == null && !serializedOnly ? target.GetType().GetProperty(p.Name) : null;
                if (prop != null && prop.CanWrite)
                    prop.SetValue(target, Read(p.Value, prop.PropertyType, prop.GetValue(target), serializedOnly, root));
            }
        }

        internal static object Read(JsonElement e, Type t, object existing, bool serializedOnly, GameObject root)
        {
            if (e.ValueKind == JsonValueKind.Null)
                return null;
            if (typeof(Object).IsAssignableFrom(t))
            {
                string path = e.GetString();
                return path.StartsWith("#/") ? Resolve(root, path, t) : Resources.Load(path, t);
            }
            if (t == typeof(string))
                return e.GetString();
            if (t.IsEnum)
                return e.ValueKind == JsonValueKind.String ? Enum.Parse(t, e.GetString()) : Enum.ToObject(t, e.GetInt64());
            if (t == typeof(bool))
                return e.GetBoolean();
            if (t.IsPrimitive)
                return Convert.ChangeType(e.GetDouble(), t);
            if (t.IsArray)
            {
                var items = new ArrayList();
                foreach (var item in e.EnumerateArray())
                    items.Add(Read(item, t.GetElementType(), null, serializedOnly, root));
                return items.ToArray(t.GetElementType());
            }
            var o = existing ?? New(t);
            if (o is IDictionary dict)
            {
                var args = t.GetGenericArguments();
                foreach (var p in e.EnumerateObject())
                    dict[args[0].IsEnum ? Enum.Parse(args[0], p.Name) : Convert.ChangeType(p.Name, args[0])] = Read(p.Value, args[1], null, serializedOnly, root);
            }
            else if (o is IList list)
            {
                list.Clear();
                foreach (var item in e.EnumerateArray())
                    list.Add(Read(item, t.GetGenericArguments()[0], null, serializedOnly, root));
            }
            else
                Fill(o, e, serializedOnly, root);
            return o;
        }

        static object New(Type t)
        {
            if (typeof(ScriptableObject).IsAssignableFrom(t))
                return ScriptableObject.CreateInstance(t);
            var o = Activator.CreateInstance(t, true);
            FillSerializable(o);
            return o;
        }

        // The engine's serializer gives null serialized fields of plain serializable classes, lists and arrays new instances.
        internal static void FillSerializable(object target, int depth = 0)
        {
            // Nesting stops at eight levels here; Unity's serializer allows ten.
            for (var t = target.GetType(); t != null && depth < 8; t = t.BaseType)
            {
                foreach (var f in t.GetFields(Fields))
                {
                    var ft = f.FieldType;
                    if (f.GetValue(target) != null || !Serialized(f) || !ft.IsClass || ft == typeof(string) || ft == typeof(object)
                        || typeof(Object).IsAssignableFrom(ft) || typeof(Delegate).IsAssignableFrom(ft) || !ft.IsSerializable || ft.IsAbstract)
                        continue;
                    if (ft.IsArray)
                        f.SetValue(target, Array.CreateInstance(ft.GetElementType(), 0));
                    else if ((!ft.IsGenericType || ft.GetGenericTypeDefinition() == typeof(List<>)) && ft.GetConstructor(Type.EmptyTypes) != null)
                    {
                        var o = Activator.CreateInstance(ft);
                        FillSerializable(o, depth + 1);
                        f.SetValue(target, o);
                    }
                }
            }
        }
    }
}
