// Stands in for the Unity engine: UnityEngine.Object (fake null, Destroy, Instantiate, DontDestroyOnLoad).
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool dead;
        public virtual string name { get; set; }

        static bool Null(Object o) => (object)o == null || o.dead;
        public static bool operator ==(Object a, Object b) => Null(a) || Null(b) ? Null(a) && Null(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Null(o);
        public override bool Equals(object o) => this == o as Object;
        public override int GetHashCode() => base.GetHashCode();
        internal Object Clone() => (Object)MemberwiseClone();

        public static void Destroy(Object obj) => Engine.destroyQ.Add(obj);

        public static void DontDestroyOnLoad(Object target) => ((target as GameObject) ?? ((Component)target).gameObject).kept = true;

        public static T Instantiate<T>(T original) where T : Object
        {
            var g = original as GameObject ?? (original as Component)?.gameObject;
            if (g == null) return (T)original.Clone();
            var map = new Dictionary<Object, Object>();
            var n = g.Copy(null, map);
            n.name = g.name + "(Clone)";
            n.transform.localPosition = g.transform.position;
            n.transform.localRotation = g.transform.rotation;
            // Fields of copied MonoBehaviours, private non-serialized ones included, keep their
            // values and are redirected to the copies when they pointed inside the original; Unity
            // copies serialized fields only.
            foreach (var k in map.Values)
                if (k is MonoBehaviour m)
                    foreach (var f in m.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                        if (f.GetValue(m) is Object o && map.TryGetValue(o, out var r)) f.SetValue(m, r);
            Engine.Wake();
            return (T)map[original];
        }
    }
}
