// Stand-in for Unity's Object: name, destroyed-is-null semantics, Destroy, Instantiate (deep copy with reference remapping), Find*OfType, DontDestroyOnLoad.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
#pragma warning disable SYSLIB0050 // Unity's [NonSerialized]/[Serializable] rules are read from the field/type attributes

namespace UnityEngine
{
    public class Object
    {
        string engName = "";
        internal bool engDestroyed;

        public virtual string name { get => engName; set => engName = value; }

        public static implicit operator bool(Object o) => !(o is null) && !o.engDestroyed;

        // Unity's comparison: a destroyed object equals null.
        public static bool operator ==(Object a, Object b)
        {
            bool an = a is null, bn = b is null;
            if (an && bn) return true;
            if (bn) return a.engDestroyed;
            if (an) return b.engDestroyed;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other is null && engDestroyed;
        public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);
        public override string ToString() => engDestroyed ? "null" : name + " (" + GetType().FullName + ")";

        public static void Destroy(Object obj) => Destroy(obj, 0f);
        public static void Destroy(Object obj, float t) { if (!(obj is null)) EngineLoop.QueueDestroy(obj, t); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.engGo;
            // Any object is marked here, child objects included, whereas Unity honors
            // DontDestroyOnLoad only for root objects and warns otherwise.
            if (!(go is null)) go.engKeep = true;
        }

        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Clone(original, position, rotation);

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static Object FindObjectOfType(Type type) => EngineLoop.SceneComponents(false).FirstOrDefault(c => type.IsInstanceOfType(c));
        public static T[] FindObjectsOfType<T>() where T : Object => EngineLoop.SceneComponents(false).OfType<T>().ToArray();

        // ---- Instantiate: copy the hierarchy, then the components' serialized fields, remapping inner references.
        static readonly HashSet<Type> coreTypes = new HashSet<Type> { typeof(object), typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour) };

        static Object Clone(Object original, Vector3? pos, Quaternion? rot)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.engGo;
            if (src is null)
            {
                // This is a shallow copy, so reference fields such as lists stay shared with the
                // original, whereas Unity's Instantiate copies the serialized data.
                var o = (Object)original.MemberwiseClone();
                o.engDestroyed = false;
                o.name = original.name + "(Clone)";
                return o;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyTree(src, map);
            foreach (var kv in map.ToArray())
                if (kv.Key is Component sc && !(sc is Transform)) CopyFields(sc, kv.Value, map, 0);
            copy.name = src.name + "(Clone)";
            Transform t = copy.engTransform;
            t.localPosition = pos ?? src.engTransform.position;
            t.localRotation = rot ?? src.engTransform.rotation;
            MarkScene(copy);
            EngineLoop.roots.Add(copy);
            if (copy.activeInHierarchy) EngineLoop.Activate(copy);
            return (Object)map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
        {
            var go = new GameObject(src.name, false) { tag = src.tag, layer = src.layer };
            go.engActive = src.engActive;
            Transform st = src.engTransform, t = go.engTransform;
            t.localPosition = st.localPosition; t.localRotation = st.localRotation; t.localScale = st.localScale;
            map[src] = go; map[st] = t;
            foreach (var c in src.engComps)
            {
                if (c is Transform) continue;
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.engGo = go;
                if (c is Behaviour b) ((Behaviour)nc).engEnabled = b.engEnabled;
                go.engComps.Add(nc);
                map[c] = nc;
            }
            foreach (var ch in st.engChildren)
            {
                GameObject cc = CopyTree(ch.engGo, map);
                cc.engTransform.engParent = t;
                t.engChildren.Add(cc.engTransform);
            }
            return go;
        }

        static void MarkScene(GameObject go)
        {
            go.engScene = true;
            foreach (var ch in go.engTransform.engChildren) MarkScene(ch.engGo);
        }

        static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth)
        {
            for (Type t = src.GetType(); t != null && !coreTypes.Contains(t); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    // Private script fields are not copied here, even ones marked SerializeField,
                    // whereas Unity's Instantiate copies those along with public fields.
                    if ((f.Attributes & FieldAttributes.NotSerialized) != 0 || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    // Stand-ins (this assembly) keep all their state, like Unity's native components; scripts copy public fields.
                    if ((!f.IsPublic || f.IsInitOnly) && t.Assembly != typeof(Object).Assembly) continue;
                    if (TryCopy(f.GetValue(src), map, depth, out object v)) f.SetValue(dst, v);
                }
        }

        static bool TryCopy(object v, Dictionary<object, object> map, int depth, out object r)
        {
            r = v;
            if (v == null || v is string || v.GetType().IsValueType) return true;
            if (v is Object o) { if (map.TryGetValue(o, out object m)) r = m; return true; }
            if (depth > 7 || v is Delegate) return false;
            Type t = v.GetType();
            if (v is Array a)
            {
                var na = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) if (TryCopy(a.GetValue(i), map, depth + 1, out object e)) na.SetValue(e, i);
                r = na;
                return true;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var nl = (IList)Activator.CreateInstance(t);
                foreach (object e in (IList)v) nl.Add(TryCopy(e, map, depth + 1, out object ce) ? ce : null);
                r = nl;
                return true;
            }
            if ((t.Attributes & TypeAttributes.Serializable) != 0 && !(t.Namespace ?? "").StartsWith("System"))
            {
                object n = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                    ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
                CopyFields(v, n, map, depth + 1);
                r = n;
                return true;
            }
            return false;
        }
    }
}
