// Stand-in for Unity's Transform: hierarchy (parent, children, Find by path), local/world position, rotation and scale (world rotation composes z-style via Euler angles).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform engParent;
        internal readonly List<Transform> engChildren = new List<Transform>();
        Vector3 lp = Vector3.zero, ls = Vector3.one;
        Quaternion lr = Quaternion.identity;

        internal Transform() { }

        public Transform parent { get => engParent; set => SetParent(value, true); }
        public int childCount => engChildren.Count;
        public Transform GetChild(int index) => engChildren[index];
        public IEnumerator GetEnumerator() => engChildren.ToArray().GetEnumerator();

        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, engParent)) return;
            for (Transform q = p; !(q is null); q = q.engParent)
                if (ReferenceEquals(q, this)) { Debug.LogError("Cannot make " + name + " a child of itself."); return; }
            Vector3 wp = position, ws = lossyScale;
            Quaternion wr = rotation;
            GameObject go = engGo;
            bool was = go.activeInHierarchy;
            if (engParent is null) EngineLoop.roots.Remove(go); else engParent.engChildren.Remove(this);
            engParent = p;
            if (p is null) { if (go.engScene) EngineLoop.roots.Add(go); }
            else p.engChildren.Add(this);
            if (worldPositionStays)
            {
                position = wp;
                rotation = wr;
                ls = p is null ? ws : Div(ws, p.lossyScale);
            }
            if (!go.engScene || go.engDestroyed) return;
            bool now = go.activeInHierarchy;
            if (was && !now) EngineLoop.Deactivate(go);
            else if (!was && now) EngineLoop.Activate(go);
        }

        // A leading "/" starts at a root object; empty segments are ignored; inactive objects are found too.
        public Transform Find(string n)
        {
            string[] segs = n.Split('/', StringSplitOptions.RemoveEmptyEntries);
            if (!n.StartsWith("/") || segs.Length == 0) return Descend(this, segs, 0, false);
            foreach (var r in EngineLoop.roots.ToArray())
                if (r.name == segs[0])
                {
                    Transform m = Descend(r.engTransform, segs, 1, false);
                    if (!(m is null)) return m;
                }
            return null;
        }
        internal static Transform Descend(Transform t, string[] segs, int i, bool activeOnly)
        {
            if (i == segs.Length) return t;
            foreach (var ch in t.engChildren)
            {
                if (ch.engGo.name != segs[i] || (activeOnly && !ch.engGo.engActive)) continue;
                Transform m = Descend(ch, segs, i + 1, activeOnly);
                if (!(m is null)) return m;
            }
            return null;
        }

        public Vector3 localPosition { get => lp; set => lp = value; }
        public Vector3 localScale { get => ls; set => ls = value; }
        public Quaternion localRotation { get => lr; set => lr = value; }
        public Vector3 lossyScale => engParent is null ? ls : Mul(engParent.lossyScale, ls);
        public Vector3 position
        {
            // Only the parent's scale is applied to the local offset here, not its rotation; Unity
            // also rotates localPosition by the parent's rotation, so positions differ under
            // rotated parents.
            get => engParent is null ? lp : engParent.position + Mul(engParent.lossyScale, lp);
            set => lp = engParent is null ? value : Div(value - engParent.position, engParent.lossyScale);
        }
        public Quaternion rotation
        {
            get
            {
                if (engParent is null) return lr;
                Vector3 pe = engParent.rotation.eulerAngles;
                // World rotation adds the parent and local Euler angles, unlike Unity, which
                // multiplies the quaternions; the two agree when both rotate about z alone.
                return pe.x == 0f && pe.y == 0f && pe.z == 0f ? lr : Quaternion.Euler(pe + lr.eulerAngles);
            }
            set
            {
                Vector3 pe = engParent is null ? Vector3.zero : engParent.rotation.eulerAngles;
                lr = pe.x == 0f && pe.y == 0f && pe.z == 0f ? value : Quaternion.Euler(value.eulerAngles - pe);
            }
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        /// <summary>
        /// Both right and up use only the z angle and stay in the xy plane; Unity turns the axis by
        /// the full rotation, so tilts about x or y are ignored here.
        /// </summary>
        public Vector3 right { get { double a = rotation.eulerAngles.z * Math.PI / 180; return new Vector3((float)Math.Cos(a), (float)Math.Sin(a), 0f); } }
        public Vector3 up { get { double a = rotation.eulerAngles.z * Math.PI / 180; return new Vector3(-(float)Math.Sin(a), (float)Math.Cos(a), 0f); } }

        // Points the z axis at the target with world up (as Unity's LookAt with the default up).
        public void LookAt(Vector3 worldPosition)
        {
            Vector3 d = worldPosition - position;
            if (d.x == 0f && d.y == 0f && d.z == 0f) return;
            double yaw = Math.Atan2(d.x, d.z), pitch = -Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z));
            rotation = Quaternion.Euler((float)(pitch * 180 / Math.PI), (float)(yaw * 180 / Math.PI), 0f);
        }

        static Vector3 Mul(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        static Vector3 Div(Vector3 a, Vector3 b) => new Vector3(b.x == 0f ? 0f : a.x / b.x, b.y == 0f ? 0f : a.y / b.y, b.z == 0f ? 0f : a.z / b.z);
    }
}
