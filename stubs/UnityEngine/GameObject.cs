// Stands in for the Unity engine: GameObject (components, activity, Find).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> comps = new List<Component>();
        internal readonly bool tmpl;
        internal bool kept, act = true;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        internal GameObject(string name, bool tmpl)
        {
            this.name = name;
            this.tmpl = tmpl;
            transform = new Transform { go = this };
            comps.Add(transform);
            if (!tmpl) Engine.objs.Add(this);
        }

        public Transform transform { get; }
        public GameObject gameObject => this;
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool activeSelf => act;
        public bool activeInHierarchy => act && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            act = value;
            if (!was && activeInHierarchy) Engine.Wake();
        }

        public T AddComponent<T>() where T : Component => (T)Add(typeof(T));

        internal Component Add(Type t)
        {
            var c = (Component)Activator.CreateInstance(t, true);
            c.go = this;
            comps.Add(c);
            if (!tmpl)
            {
                Engine.comps.Add(c);
                if (c is MonoBehaviour m && !Engine.building && activeInHierarchy) Engine.Awake(m);
            }
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (var c in comps)
                if (c is T t) return t;
            var ty = typeof(T);
            // This stub adds and returns a missing built-in component, while Unity's GetComponent
            // returns null.
            if (ty.IsSubclassOf(typeof(Component)) && !ty.IsAbstract && !ty.IsSubclassOf(typeof(MonoBehaviour))) return (T)(object)Add(ty);
            return default(T);
        }

        /// <summary>
        /// When no active object has the name, this stub creates and returns a new one; Unity
        /// returns null.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (var g in Engine.objs)
                if (!g.dead && g.name == name && g.activeInHierarchy) return g;
            return new GameObject(name);
        }

        internal GameObject Copy(Transform parent, Dictionary<Object, Object> map)
        {
            var g = new GameObject(name) { tag = tag, layer = layer, act = act };
            map[this] = g;
            map[transform] = g.transform;
            g.transform.SetParent(parent, false);
            g.transform.localPosition = transform.localPosition;
            g.transform.localRotation = transform.localRotation;
            g.transform.localScale = transform.localScale;
            foreach (var c in comps)
            {
                if (c is Transform) continue;
                var k = (Component)c.Clone();
                k.go = g;
                if (k is MonoBehaviour m) m.awoken = m.started = false;
                g.comps.Add(k);
                Engine.comps.Add(k);
                map[c] = k;
            }
            foreach (var t in transform.kids.ToArray()) t.gameObject.Copy(g.transform, map);
            return g;
        }
    }
}
