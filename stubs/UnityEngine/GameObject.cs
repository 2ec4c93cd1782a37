// Stand-in for Unity's GameObject: components, active state, tag/layer, Find by path, SendMessage/BroadcastMessage.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> engComps = new List<Component>();
        internal readonly Transform engTransform;
        internal bool engScene, engKeep, engActive = true;

        public GameObject(string name) : this(name, true) { }
        public GameObject(string name, params Type[] components) : this(name, true)
        {
            foreach (var t in components) AddComponent(t);
        }
        // scene = false builds an asset (prefab) or a copy under construction: not in the scene, no Awake.
        internal GameObject(string name, bool scene)
        {
            this.name = name;
            engTransform = new Transform { engGo = this, engAwoken = true, engStarted = true };
            engComps.Add(engTransform);
            engScene = scene;
            if (scene) EngineLoop.roots.Add(this);
        }

        public GameObject gameObject => this;
        public Transform transform => engTransform;
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool activeSelf => engActive;
        public bool activeInHierarchy => engActive && (engTransform.engParent is null || engTransform.engParent.engGo.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (engActive == value) return;
            bool was = activeInHierarchy;
            engActive = value;
            bool now = activeInHierarchy;
            if (!engScene || engDestroyed || was == now) return;
            if (now) EngineLoop.Activate(this); else EngineLoop.Deactivate(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type componentType)
        {
            var c = (Component)Activator.CreateInstance(componentType, true);
            c.engGo = this;
            engComps.Add(c);
            if (engScene && activeInHierarchy) EngineLoop.Wake(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (var c in engComps) if (c is T t) return t;
            return default(T);
        }
        internal Component GetComponent(Type type) => engComps.FirstOrDefault(type.IsInstanceOfType);
        public T[] GetComponents<T>() => engComps.OfType<T>().ToArray();

        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            var all = new List<T>();
            Collect(all, includeInactive, true);
            return all.Count > 0 ? all[0] : default(T);
        }
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var all = new List<T>();
            Collect(all, includeInactive, false);
            return all.ToArray();
        }
        void Collect<T>(List<T> all, bool includeInactive, bool firstOnly)
        {
            if (!includeInactive && !activeInHierarchy) return;
            all.AddRange(engComps.OfType<T>());
            foreach (var ch in engTransform.engChildren)
            {
                if (firstOnly && all.Count > 0) return;
                ch.engGo.Collect(all, includeInactive, firstOnly);
            }
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = engTransform; !(t is null); t = t.engParent)
                if (t.engGo.activeInHierarchy)
                    foreach (var c in t.engGo.engComps) if (c is T r) return r;
            return default(T);
        }

        // Only active objects; a leading "/" means a root object; "a/b" matches b under a anywhere.
        public static GameObject Find(string name)
        {
            string[] segs = name.Split('/', StringSplitOptions.RemoveEmptyEntries);
            if (segs.Length == 0) return null;
            bool rootOnly = name.StartsWith("/");
            foreach (var r in EngineLoop.roots.ToArray())
            {
                Transform f = FindFrom(r, segs, rootOnly);
                if (!(f is null)) return f.engGo;
            }
            return null;
        }
        static Transform FindFrom(GameObject go, string[] segs, bool rootOnly)
        {
            if (!go.engActive) return null;
            if (go.name == segs[0])
            {
                Transform m = Transform.Descend(go.engTransform, segs, 1, true);
                if (!(m is null)) return m;
            }
            if (rootOnly) return null;
            foreach (var ch in go.engTransform.engChildren)
            {
                Transform m = FindFrom(ch.engGo, segs, false);
                if (!(m is null)) return m;
            }
            return null;
        }

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (var c in EngineLoop.SceneComponents(false))
                if (c is Transform && c.engGo.tag == tag) return c.engGo;
            return null;
        }

        public void SendMessage(string methodName) => Send(methodName, null, false, SendMessageOptions.RequireReceiver, false);
        public void SendMessage(string methodName, object value) => Send(methodName, value, true, SendMessageOptions.RequireReceiver, false);
        public void SendMessage(string methodName, SendMessageOptions options) => Send(methodName, null, false, options, false);

        internal void Send(string methodName, object value, bool hasValue, SendMessageOptions options, bool broadcast)
        {
            bool found = false;
            var targets = broadcast ? GetComponentsInChildren<MonoBehaviour>(false) : GetComponents<MonoBehaviour>();
            foreach (var mb in targets)
                found |= EngineLoop.CallMessage(mb, methodName, value, hasValue);
            if (!found && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }
}
