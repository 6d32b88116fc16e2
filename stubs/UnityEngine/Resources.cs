// Stands in for the Unity engine: Resources (text assets, sprites and prefab templates read from Engine.ResourcesRoot).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class AsyncOperation
    {
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        static Object Asset(string file)
        {
            if (assets.TryGetValue(file, out var a)) return a;
            if (!File.Exists(file)) return null;
            string n = Path.GetFileNameWithoutExtension(file);
            switch (Path.GetExtension(file))
            {
                case ".csv": case ".txt": a = new TextAsset { name = n, text = File.ReadAllText(file) }; break;
                case ".png": a = new Sprite { name = n }; break;
                // A prefab file gives only an empty object of that name here and its contents are
                // never read, unlike Unity, which loads the saved hierarchy.
                case ".prefab": a = new GameObject(n, true); break;
                default: return null;
            }
            return assets[file] = a;
        }

        public static Object Load(string path)
        {
            string f = Path.Combine(Engine.ResourcesRoot, path);
            return Asset(f + ".csv") ?? Asset(f + ".txt") ?? Asset(f + ".prefab");
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            string d = Path.Combine(Engine.ResourcesRoot, path);
            if (!Directory.Exists(d)) return new T[0];
            return Directory.GetFiles(d).OrderBy(Path.GetFileNameWithoutExtension, StringComparer.Ordinal).Select(Asset).OfType<T>().ToArray();
        }

        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation();
    }
}
