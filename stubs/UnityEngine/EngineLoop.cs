// Host entry of the engine stand-in (not Unity API): the frame loop, lifecycle dispatch, coroutines, Invoke, destroys and scene loads.
// Lifecycle methods are found by reflection (public or private) on any Component (Rigidbody2D declares a private FixedUpdate);
// a Component that is not a Behaviour is always enabled. Exceptions in game methods are logged and the frame goes on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        /// <summary>Scene names in build order: Application.loadedLevel is an index into it, LoadLevel(int) reads it.</summary>
        public static string[] Scenes = new string[0];
        /// <summary>The last exception a game method threw inside the engine (logged, not rethrown).</summary>
        public static Exception LastException;

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static string sceneName = "";
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
        static readonly List<KeyValuePair<string, AsyncOperation>> loads = new List<KeyValuePair<string, AsyncOperation>>();
        static HashSet<string> clicksNext = new HashSet<string>(), clicksNow = new HashSet<string>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static bool inStep;
        static double fixedAccum;

        class InvokeEntry { public MonoBehaviour mb; public string name; public double due; public float rate; public bool dead; }

        /// <summary>Runs one frame of <paramref name="seconds"/> real time.</summary>
        public static void Step(float seconds)
        {
            inStep = true;
            try
            {
                Time.frameCount++;
                // deltaTime is the whole step scaled, with no upper bound. Unity clamps it to
                // Time.maximumDeltaTime, so a 2 s step at timeScale 1 gives deltaTime 2 here but
                // at most the maximum in Unity.
                Time.deltaTime = seconds * Time.timeScale;
                Time.engTime += Time.deltaTime;
                Time.realtimeSinceStartup += seconds;
                Time.timeSinceLevelLoad += Time.deltaTime;
                for (int pass = 0; pass < 10; pass++)
                {
                    bool any = false;
                    foreach (var c in SceneComponents(false))
                        if (!c.engStarted && c.engAwoken && Live(c)) { c.engStarted = any = true; Call(c, "Start"); }
                    if (!any) break;
                }
                // Each frame runs Update, then coroutines and Invokes, then the FixedUpdate steps.
                // Unity runs the FixedUpdate steps before Update in each frame.
                Phase("Update");
                RunCoroutines();
                RunInvokes();
                float dt = Time.deltaTime;
                fixedAccum += dt;
                // Fixed steps catch up on all the accumulated time, up to 1000 steps per frame,
                // while Unity limits the catch-up by Time.maximumDeltaTime. For example, with
                // fixedDeltaTime 0.02 and a 0.1 s step, FixedUpdate runs 5 times. The 1e-6 slack
                // lets the fifth pass run even though float rounding leaves just under 0.02 in
                // fixedAccum.
                for (int i = 0; i < 1000 && Time.fixedDeltaTime > 0f && fixedAccum >= Time.fixedDeltaTime - 1e-6; i++)
                {
                    fixedAccum -= Time.fixedDeltaTime;
                    Time.deltaTime = Time.fixedDeltaTime;
                    Phase("FixedUpdate");
                }
                Time.deltaTime = dt;
                Phase("LateUpdate");
                clicksNow = clicksNext;
                clicksNext = new HashSet<string>();
                // OnGUI is called once per frame and sees the clicks queued by Click before this
                // frame. Unity calls OnGUI several times per frame, once for each GUI event such
                // as layout, repaint and input.
                Phase("OnGUI");
                clicksNow.Clear();
                EndOfFrame();
            }
            finally { inStep = false; }
        }

        /// <summary>Destroys every scene object (OnDestroy runs) and resets time, PlayerPrefs (in memory), input, scene name.</summary>
        public static void Reset()
        {
            DestroyAll();
            loads.Clear();
            clicksNext.Clear();
            clicksNow.Clear();
            Time.engReset();
            fixedAccum = 0;
            PlayerPrefs.engClear();
            Resources.engClear();
            Input.SetTouches();
            sceneName = "";
            LastException = null;
        }

        /// <summary>OnApplicationQuit on every script, then every object is destroyed (OnDestroy), then PlayerPrefs.Save().</summary>
        public static void Quit()
        {
            foreach (var c in SceneComponents(true)) if (c.engAwoken) Call(c, "OnApplicationQuit");
            DestroyAll();
            PlayerPrefs.Save();
        }

        /// <summary>GUI.Button / GUILayout.Button with this text return true in the next frame's OnGUI.</summary>
        public static void Click(string buttonText) => clicksNext.Add(buttonText);

        internal static bool Clicked(string text) => clicksNow.Contains(text);

        static bool Live(Component c) => !c.engDestroyed && c.engOn && c.engGo.activeInHierarchy;

        static void Phase(string method)
        {
            foreach (var c in SceneComponents(false))
                if (c.engStarted && Live(c)) Call(c, method);
        }

        // Components of scene objects in hierarchy order; inactive objects are skipped unless includeInactive.
        internal static List<Component> SceneComponents(bool includeInactive)
        {
            var list = new List<Component>();
            foreach (var r in roots.ToArray()) Gather(r, list, includeInactive);
            return list;
        }
        static void Gather(GameObject go, List<Component> list, bool includeInactive)
        {
            if (go.engDestroyed || (!go.engActive && !includeInactive)) return;
            list.AddRange(go.engComps);
            foreach (var ch in go.engTransform.engChildren.ToArray()) Gather(ch.engGo, list, includeInactive);
        }

        static void DestroyAll()
        {
            for (int i = 0; i < 10 && roots.Count > 0; i++)
                foreach (var r in roots.ToArray()) DestroyNow(r);
            coroutines.Clear();
            invokes.Clear();
            destroys.Clear();
        }

        // ---- lifecycle
        internal static void Activate(GameObject go)
        {
            foreach (var c in go.engComps.ToArray())
                if (!c.engDestroyed && go.activeInHierarchy) Wake(c);
            foreach (var ch in go.engTransform.engChildren.ToArray())
                if (ch.engGo.engActive && go.activeInHierarchy) Activate(ch.engGo);
        }

        // Awake once, then OnEnable if the component is enabled and still active.
        internal static void Wake(Component c)
        {
            if (!c.engAwoken) { c.engAwoken = true; Call(c, "Awake"); }
            if (c.engOn && !c.engDestroyed && c.engGo.activeInHierarchy) Call(c, "OnEnable");
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (var c in go.engComps.ToArray())
            {
                if (c.engAwoken && c.engOn && !c.engDestroyed) Call(c, "OnDisable");
                if (c is MonoBehaviour mb) StopCoroutines(mb);
            }
            foreach (var ch in go.engTransform.engChildren.ToArray())
                if (ch.engGo.engActive) Deactivate(ch.engGo);
        }

        internal static void QueueDestroy(Object obj, float t) => destroys.Add(new KeyValuePair<Object, double>(obj, Time.engTime + t));

        internal static void DestroyNow(Object obj)
        {
            if (obj.engDestroyed) return;
            if (obj is GameObject go)
            {
                if (!go.engScene) { Debug.LogError("Destroying assets is not permitted to avoid data loss."); return; }
                if (go.activeInHierarchy) Deactivate(go);
                DestroyTree(go);
                Transform p = go.engTransform.engParent;
                if (p is null) roots.Remove(go); else p.engChildren.Remove(go.engTransform);
            }
            else if (obj is Component c)
            {
                if (c is Transform) { Debug.LogError("Can't destroy Transform component of '" + c.name + "'."); return; }
                if (!c.engGo.engScene) { Debug.LogError("Destroying assets is not permitted to avoid data loss."); return; }
                if (c.engAwoken && c.engOn && c.engGo.activeInHierarchy) Call(c, "OnDisable");
                if (c.engAwoken) Call(c, "OnDestroy");
                c.engDestroyed = true;
                c.engGo.engComps.Remove(c);
            }
            else obj.engDestroyed = true;
        }

        static void DestroyTree(GameObject go)
        {
            foreach (var c in go.engComps.ToArray())
            {
                if (c.engAwoken && !c.engDestroyed) Call(c, "OnDestroy");
                c.engDestroyed = true;
            }
            go.engDestroyed = true;
            foreach (var ch in go.engTransform.engChildren.ToArray()) DestroyTree(ch.engGo);
        }

        static void EndOfFrame()
        {
            for (int pass = 0; pass < 10; pass++)
            {
                var due = destroys.Where(d => d.Value <= Time.engTime).ToList();
                if (due.Count == 0) break;
                destroys.RemoveAll(d => d.Value <= Time.engTime);
                foreach (var d in due) DestroyNow(d.Key);
            }
            var pending = loads.ToArray();
            loads.Clear();
            foreach (var l in pending)
            {
                DoLoad(l.Key);
                // An asynchronous load always completes at the end of the frame in which it was
                // requested. In Unity an async load runs over later frames, so isDone does not
                // turn true this early there.
                if (l.Value != null) l.Value.isDone = true;
            }
        }

        // ---- scenes
        internal static void LoadScene(string name, AsyncOperation op)
        {
            if (inStep || op != null) loads.Add(new KeyValuePair<string, AsyncOperation>(name, op));
            else DoLoad(name);
        }

        static void DoLoad(string name)
        {
            foreach (var r in roots.ToArray()) if (!r.engKeep) DestroyNow(r);
            sceneName = name;
            Time.timeSinceLevelLoad = 0f;
        }

        // ---- reflection dispatch
        internal static MethodInfo FindMethod(Type type, string name, int argc)
        {
            var key = (type, name, argc);
            if (methods.TryGetValue(key, out MethodInfo m)) return m;
            for (Type t = type; m == null && t != null && t != typeof(Object); t = t.BaseType)
                m = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == argc);
            methods[key] = m;
            return m;
        }

        internal static void Call(Component c, string method)
        {
            MethodInfo m = FindMethod(c.GetType(), method, 0);
            if (m != null) Invoke(c, m, null);
        }

        // SendMessage: one argument when the method takes one (numbers converted), none otherwise.
        internal static bool CallMessage(MonoBehaviour mb, string method, object value, bool hasValue)
        {
            Type t = mb.GetType();
            MethodInfo m = hasValue ? FindMethod(t, method, 1) ?? FindMethod(t, method, 0) : FindMethod(t, method, 0) ?? FindMethod(t, method, 1);
            if (m == null) return false;
            object[] args = null;
            ParameterInfo[] ps = m.GetParameters();
            if (ps.Length == 1)
            {
                Type pt = ps[0].ParameterType;
                object v = value;
                if (v == null) v = pt.IsValueType ? Activator.CreateInstance(pt) : null;
                else if (!pt.IsInstanceOfType(v) && v is IConvertible && pt.IsPrimitive) v = Convert.ChangeType(v, pt);
                args = new[] { v };
            }
            Invoke(mb, m, args);
            return true;
        }

        static void Invoke(Component target, MethodInfo m, object[] args)
        {
            try
            {
                // Any method dispatched here that returns an IEnumerator is started as a
                // coroutine, including Update, LateUpdate, FixedUpdate and SendMessage targets.
                // Unity accepts coroutines for Start and event messages but refuses them for
                // Update, LateUpdate and FixedUpdate.
                if (m.Invoke(target, args) is IEnumerator routine && target is MonoBehaviour mb) mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e) { Report(target, m.Name, e.InnerException ?? e); }
            catch (ArgumentException e) { Report(target, m.Name, e); }
        }

        static void Report(object target, string where, Exception e)
        {
            LastException = e;
            Console.Error.WriteLine("Exception in " + target.GetType().Name + "." + where + ": " + e);
        }

        // ---- coroutines
        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!mb.engGo.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = mb };
            co.stack.Push(routine);
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour mb)
        {
            foreach (var co in coroutines) if (ReferenceEquals(co.owner, mb)) co.done = true;
        }

        static void RunCoroutines()
        {
            foreach (var co in coroutines.ToArray())
            {
                if (co.done) continue;
                if (co.owner.engDestroyed || !co.owner.engGo.activeInHierarchy) { co.done = true; continue; }
                if (Time.frameCount >= co.resumeFrame && Time.engTime >= co.until
                    && (co.waitCo == null || co.waitCo.done) && (co.waitOp == null || co.waitOp.isDone))
                    Advance(co);
            }
            coroutines.RemoveAll(c => c.done);
        }

        static void Advance(Coroutine co)
        {
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Report(co.owner, "coroutine", e); co.done = true; return; }
                if (co.done) return;
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) co.done = true;
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.resumeFrame = Time.frameCount + 1;
                co.until = y is WaitForSeconds w ? Time.engTime + w.engSeconds : 0;
                co.waitCo = y as Coroutine;
                co.waitOp = y as AsyncOperation;
                return;
            }
        }

        // ---- Invoke
        internal static void AddInvoke(MonoBehaviour mb, string name, float time, float rate)
        {
            if (FindMethod(mb.GetType(), name, 0) == null)
            {
                Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + name + " couldn't be called.");
                return;
            }
            invokes.Add(new InvokeEntry { mb = mb, name = name, due = Time.engTime + time, rate = rate });
        }

        internal static void CancelInvoke(MonoBehaviour mb, string name)
        {
            foreach (var e in invokes) if (ReferenceEquals(e.mb, mb) && e.name == name) e.dead = true;
        }

        static void RunInvokes()
        {
            foreach (var e in invokes.ToArray())
            {
                if (e.dead) continue;
                if (e.mb.engDestroyed) { e.dead = true; continue; }
                if (Time.engTime < e.due) continue;
                if (e.rate >= 0f) e.due += Math.Max(e.rate, 1e-4f); else e.dead = true;
                Call(e.mb, e.name);
            }
            invokes.RemoveAll(e => e.dead);
        }
    }
}
