// Stands in for the Unity engine: Component, Behaviour and MonoBehaviour (Awake/Start/Update/LateUpdate by name).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public override string name { get => go.name; set => go.name = value; }
        public T GetComponent<T>() => go.GetComponent<T>();
    }

    public abstract class Behaviour : Component
    {
        /// <summary>
        /// Setting this only flips a flag here, while Unity also calls OnEnable or OnDisable on a
        /// MonoBehaviour.
        /// </summary>
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal bool Runs => !dead && awoken && enabled && go.activeInHierarchy;

        internal void Call(string n)
        {
            var k = (GetType(), n);
            if (!methods.TryGetValue(k, out var mi))
            {
                for (var t = GetType(); mi == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    mi = t.GetMethod(n, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                methods[k] = mi;
            }
            // Unity は例外をログに出して次のフレームへ進む
            try { mi?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null); }
            catch (Exception e) { Engine.Out.WriteLine("exception " + e.GetType().Name + ": " + e.Message + " in " + GetType().Name + "." + n); }
        }
    }
}
