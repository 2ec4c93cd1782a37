// Stand-in for Unity's Resources and TextAsset: text files and JSON prefab descriptions from <app dir>/Resources, blank placeholders for art.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text { get; }
        internal TextAsset(string text) { this.text = text; }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        internal static void engClear() => cache.Clear();

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        // Cached per path and type. A prefab file wins for GameObject/Component/Object; text files give TextAsset;
        // a GameObject without a prefab file and any other art type load as a blank placeholder named after the path.
        public static Object Load(string path, Type type)
        {
            string key = type.FullName + "|" + path;
            if (cache.TryGetValue(key, out Object hit) && hit) return hit;
            string last = path.Split('/').Last();
            Object r = null;
            bool anyType = type == typeof(Object);
            string prefab = FindFile(path, ext => ext == ".prefab");
            if (prefab != null && (anyType || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type)))
            {
                GameObject go = BuildPrefab(File.ReadAllText(prefab), last);
                r = typeof(Component).IsAssignableFrom(type) ? go.GetComponent(type) : go;
            }
            else if (anyType || type == typeof(TextAsset))
            {
                // When no text file exists, a plain Object load still returns an empty GameObject
                // named after the last path segment, where Unity's Resources.Load returns null for
                // a path with no asset.
                string file = FindFile(path, ext => ext != ".prefab" && ext != ".meta");
                if (file != null) r = new TextAsset(File.ReadAllText(file)) { name = last };
                else if (anyType) r = new GameObject(last, false);
            }
            else if (type == typeof(GameObject)) r = new GameObject(last, false);
            else if (!type.IsAbstract && !typeof(Component).IsAssignableFrom(type))
            {
                // Other non-abstract, non-component types such as Sprite or Material are created
                // without looking for any file, through a parameterless constructor, public or
                // not; Unity returns null where no such asset exists.
                r = (Object)Activator.CreateInstance(type, true);
                r.name = last;
            }
            if (!(r is null)) cache[key] = r;
            return r;
        }

        // Case-insensitive like Unity (exact case preferred); the extension is not part of the path.
        static string FindFile(string path, Func<string, bool> extOk)
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources");
            string[] segs = path.Split('/', StringSplitOptions.RemoveEmptyEntries);
            if (segs.Length == 0) return null;
            for (int i = 0; i < segs.Length - 1 && dir != null; i++)
                dir = !Directory.Exists(dir) ? null : Directory.GetDirectories(dir)
                    .OrderBy(d => Path.GetFileName(d) == segs[i] ? 0 : 1)
                    .FirstOrDefault(d => string.Equals(Path.GetFileName(d), segs[i], StringComparison.OrdinalIgnoreCase));
            if (dir == null || !Directory.Exists(dir)) return null;
            string name = segs[segs.Length - 1];
            return Directory.GetFiles(dir)
                .Where(f => string.Equals(Path.GetFileNameWithoutExtension(f), name, StringComparison.OrdinalIgnoreCase)
                            && extOk(Path.GetExtension(f).ToLowerInvariant()))
                .OrderBy(f => Path.GetFileNameWithoutExtension(f) == name ? 0 : 1)
                .FirstOrDefault();
        }

        // ---- prefab description (design.md): an asset object tree, fields set after the whole tree exists.
        static GameObject BuildPrefab(string json, string defaultName)
        {
            using (var doc = JsonDocument.Parse(json, new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true }))
            {
                var pending = new List<KeyValuePair<Component, JsonElement>>();
                GameObject root = Node(doc.RootElement, null, defaultName, pending);
                foreach (var p in pending)
                    foreach (var f in p.Value.EnumerateObject()) SetMember(p.Key, f.Name, f.Value, root);
                return root;
            }
        }

        static GameObject Node(JsonElement e, Transform parent, string defaultName, List<KeyValuePair<Component, JsonElement>> pending)
        {
            var go = new GameObject(e.TryGetProperty("name", out var n) ? n.GetString() : defaultName, false);
            if (e.TryGetProperty("active", out var a)) go.engActive = a.GetBoolean();
            if (e.TryGetProperty("tag", out var tg)) go.tag = tg.GetString();
            if (e.TryGetProperty("layer", out var ly)) go.layer = ly.GetInt32();
            if (e.TryGetProperty("position", out var pos)) go.engTransform.localPosition = (Vector3)Convert(pos, typeof(Vector3), null);
            if (e.TryGetProperty("scale", out var sc)) go.engTransform.localScale = (Vector3)Convert(sc, typeof(Vector3), null);
            if (!(parent is null)) { go.engTransform.engParent = parent; parent.engChildren.Add(go.engTransform); }
            if (e.TryGetProperty("components", out var comps))
                foreach (var c in comps.EnumerateArray())
                {
                    string tn = c.GetProperty("type").GetString();
                    Type t = FindType(tn);
                    if (t == null) { Debug.LogError("prefab " + defaultName + ": unknown component type " + tn); continue; }
                    Component comp = t == typeof(Transform) ? go.engTransform : go.AddComponent(t);
                    if (c.TryGetProperty("fields", out var fields)) pending.Add(new KeyValuePair<Component, JsonElement>(comp, fields));
                }
            if (e.TryGetProperty("children", out var children))
                foreach (var ch in children.EnumerateArray()) Node(ch, go.engTransform, "GameObject", pending);
            return go;
        }

        static Type FindType(string name)
        {
            if (types.TryGetValue(name, out Type hit)) return hit;
            Type found = null;
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] all;
                try { all = asm.GetTypes(); } catch (ReflectionTypeLoadException ex) { all = ex.Types.Where(x => x != null).ToArray(); }
                foreach (var t in all)
                    if (typeof(Component).IsAssignableFrom(t) && (t.FullName == name || (found == null && t.Name == name))) found = t;
            }
            if (found != null) types[name] = found;
            return found;
        }

        static void SetMember(Component c, string name, JsonElement v, GameObject root)
        {
            const BindingFlags flags = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            for (Type t = c.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, flags);
                if (f != null) { f.SetValue(c, Convert(v, f.FieldType, root)); return; }
                PropertyInfo p = t.GetProperty(name, flags);
                if (p != null && p.CanWrite) { p.SetValue(c, Convert(v, p.PropertyType, root)); return; }
            }
            Debug.LogError("prefab " + root.name + ": " + c.GetType().Name + " has no field " + name);
        }

        static object Convert(JsonElement v, Type t, GameObject root)
        {
            if (v.ValueKind == JsonValueKind.Null) return null;
            if (typeof(Object).IsAssignableFrom(t))
            {
                string s = v.GetString();
                if (s.StartsWith("res:")) return Load(s.Substring(4), t);
                Transform tr = root.engTransform.Find(s);
                if (tr is null) { Debug.LogError("prefab " + root.name + ": no object at path '" + s + "'"); return null; }
                if (t == typeof(Transform)) return tr;
                return t == typeof(GameObject) || t == typeof(Object) ? tr.engGo : (object)tr.engGo.GetComponent(t);
            }
            if (t.IsArray)
            {
                var arr = Array.CreateInstance(t.GetElementType(), v.GetArrayLength());
                int i = 0;
                foreach (var e in v.EnumerateArray()) arr.SetValue(Convert(e, t.GetElementType(), root), i++);
                return arr;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(t);
                foreach (var e in v.EnumerateArray()) list.Add(Convert(e, t.GetGenericArguments()[0], root));
                return list;
            }
            if (t.IsEnum) return v.ValueKind == JsonValueKind.String ? Enum.Parse(t, v.GetString(), true) : Enum.ToObject(t, v.GetInt32());
            if (t == typeof(Vector2) || t == typeof(Vector3) || t == typeof(Color))
            {
                float[] f = v.EnumerateArray().Select(x => x.GetSingle()).ToArray();
                float At(int i, float d) => i < f.Length ? f[i] : d;
                if (t == typeof(Vector2)) return new Vector2(At(0, 0f), At(1, 0f));
                if (t == typeof(Vector3)) return new Vector3(At(0, 0f), At(1, 0f), At(2, 0f));
                return new Color(At(0, 0f), At(1, 0f), At(2, 0f), At(3, 1f));
            }
            return JsonSerializer.Deserialize(v.GetRawText(), t, JsonUtility.engOptions);
        }
    }
}
