// Stand-in for Unity's Transform and RectTransform: the hierarchy in sibling order and local
// position/rotation/scale composed into world space; Euler angles read back in [0, 360).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        Transform up;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 lp = Vector3.zero, ls = Vector3.one;
        Quaternion lr = Quaternion.identity;

        public Transform parent { get => up; set => SetParent(value); }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public void SetAsLastSibling()
        {
            // A root transform keeps its place here. In Unity, SetAsLastSibling also moves a root
            // object to the end of the scene's root order.
            if (up == null) return;
            up.children.Remove(this);
            up.children.Add(this);
        }

        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            for (Transform t = p; t != null; t = t.up) if (t == this) { Debug.LogError("Cannot make a transform its own descendant"); return; }
            bool wasActive = go.activeInHierarchy;
            Vector3 wp = position, ws = lossyScale;
            Quaternion wr = rotation;
            up?.children.Remove(this);
            up = p;
            p?.children.Add(this);
            if (worldPositionStays)
            {
                position = wp;
                rotation = wr;
                ls = Div(ws, p == null ? Vector3.one : p.lossyScale);
            }
            if (wasActive != go.activeInHierarchy) Engine.SyncTree(go);
        }

        public Vector3 localPosition { get => lp; set => lp = value; }
        public Quaternion localRotation { get => lr; set => lr = value; }
        public Vector3 localScale { get => ls; set => ls = value; }
        public Vector3 position { get => up == null ? lp : up.TransformPoint(lp); set => lp = up == null ? value : up.InverseTransformPoint(value); }
        public Quaternion rotation { get => up == null ? lr : up.rotation * lr; set => lr = up == null ? value : Quaternion.Inverse(up.rotation) * value; }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => lr.eulerAngles; set => lr = Quaternion.Euler(value); }
        public Vector3 forward => rotation * Vector3.forward;
        /// <summary>
        /// Internal here, while Unity's lossyScale is public.
        /// </summary>
        internal Vector3 lossyScale => up == null ? ls : Vector3.Scale(up.lossyScale, ls);

        public void Rotate(float xAngle, float yAngle, float zAngle) => lr = lr * Quaternion.Euler(xAngle, yAngle, zAngle);

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 r = lp + lr * Vector3.Scale(ls, p);
            return up == null ? r : up.TransformPoint(r);
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            if (up != null) p = up.InverseTransformPoint(p);
            return Div(Quaternion.Inverse(lr) * (p - lp), ls);
        }
        public Vector3 InverseTransformVector(float x, float y, float z) => InverseTransformVector(new Vector3(x, y, z));
        public Vector3 InverseTransformVector(Vector3 v)
        {
            if (up != null) v = up.InverseTransformVector(v);
            return Div(Quaternion.Inverse(lr) * v, ls);
        }

        static float D(float a, float b) => b == 0 ? 0 : a / b;
        static Vector3 Div(Vector3 a, Vector3 b) => new Vector3(D(a.x, b.x), D(a.y, b.y), D(a.z, b.z));

        internal virtual void CopyFrom(Transform s) { lp = s.lp; lr = s.lr; ls = s.ls; }

        // AddComponent<RectTransform>() turns the object's Transform into a RectTransform, as in Unity.
        internal void ReplaceWith(Transform n)
        {
            n.go = go;
            n.CopyFrom(this);
            n.up = up;
            if (up != null) up.children[up.children.IndexOf(this)] = n;
            foreach (Transform c in children) { c.up = n; n.children.Add(c); }
            children.Clear();
            go.components[0] = n;
            go.transform = n;
            destroyed = true;
        }
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
        internal override void CopyFrom(Transform s)
        {
            base.CopyFrom(s);
            if (s is RectTransform r) sizeDelta = r.sizeDelta;
        }
    }
}
