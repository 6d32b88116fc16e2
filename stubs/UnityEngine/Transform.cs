// Stands in for the Unity engine: Transform (local and world values, parent and children).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform par;
        internal readonly List<Transform> kids = new List<Transform>();
        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        Vector3 Point(Vector3 p)
        {
            p = localPosition + localRotation * Vector3.Scale(localScale, p);
            return par == null ? p : par.Point(p);
        }

        Vector3 InversePoint(Vector3 p)
        {
            if (par != null) p = par.InversePoint(p);
            p = Quaternion.Inverse(localRotation) * (p - localPosition);
            return new Vector3(p.x / localScale.x, p.y / localScale.y, p.z / localScale.z);
        }

        public Vector3 position
        {
            get => par == null ? localPosition : par.Point(localPosition);
            set => localPosition = par == null ? value : par.InversePoint(value);
        }

        public Quaternion rotation
        {
            get => par == null ? localRotation : par.rotation * localRotation;
            set => localRotation = par == null ? value : Quaternion.Inverse(par.rotation) * value;
        }

        public Vector3 lossyScale => par == null ? localScale : Vector3.Scale(par.lossyScale, localScale);

        public Transform parent
        {
            get => par;
            set => SetParent(value, true);
        }

        public Transform root => par == null ? this : par.root;

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 wp = position, s = lossyScale;
            Quaternion wr = rotation;
            par?.kids.Remove(this);
            par = p;
            p?.kids.Add(this);
            if (!worldPositionStays) return;
            position = wp;
            rotation = wr;
            Vector3 ps = p == null ? Vector3.one : p.lossyScale;
            localScale = new Vector3(s.x / ps.x, s.y / ps.y, s.z / ps.z);
        }

        public int childCount => kids.Count;
        public Transform GetChild(int index) => kids[index];

        /// <summary>
        /// This stub creates a missing child under this transform, whereas Unity's Find returns
        /// null; names containing slashes are not split into a path as Unity does.
        /// </summary>
        public Transform Find(string n)
        {
            foreach (var k in kids)
                if (k.name == n) return k;
            var g = new GameObject(n, gameObject.tmpl);
            g.transform.SetParent(this, false);
            return g.transform;
        }
    }
}
