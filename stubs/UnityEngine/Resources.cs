// Stand-in for the Unity engine: Resources, prefabs read from plain text files under Resources/ beside the program.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    // A prefab file holds one line a GameObject: first the root's component list "Type, Type", then
    // "child/path: Type, Type" (missing parents are made too; "child/path:" has no components);

    // "#" lines are comments. A prefab is not in the scene: Instantiate clones it into the scene.
    public static class Resources
    {
        static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static Dictionary<string, Type> types = new Dictionary<string, Type>();

        // How many times UnloadUnusedAssets was called.
        public static int unloadCount;

        // The prefab at Resources/path.prefab, the same object on every call; null when missing.
        public static GameObject Load(string path)
        {
            GameObject prefab;
            if (prefabs.TryGetValue(path, out prefab)) return prefab;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".prefab");
            if (!File.Exists(file)) return null;
            prefab = Read(Path.GetFileName(path), File.ReadAllLines(file));
            prefabs[path] = prefab;
            return prefab;
        }

        // The prefab itself, or its root's component of type T.
        public static T Load<T>(string path) where T : Object
        {
            GameObject prefab = Load(path);
            if (prefab == null || typeof(T).IsAssignableFrom(typeof(GameObject))) return prefab as T;
            return prefab.GetComponent<T>();
        }

        // Nothing is kept that is not used, so there is nothing to free.
        public static void UnloadUnusedAssets() { unloadCount++; }

        internal static void Reset()
        {
            prefabs.Clear();
            unloadCount = 0;
        }

        static GameObject Read(string name, string[] lines)
        {
            GameObject root = new GameObject(name, false, null);
            foreach (string raw in lines)
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                int colon = line.IndexOf(':');
                GameObject target = root;
                string list = line;
                if (colon >= 0)
                {
                    target = Child(root, line.Substring(0, colon).Trim());
                    list = line.Substring(colon + 1);
                }
                foreach (string typeName in list.Split(','))
                {
                    Type type = FindType(typeName.Trim());
                    if (type != null && type != typeof(Transform)) target.AddComponent(type);
                }
            }
            return root;
        }

        static GameObject Child(GameObject root, string path)
        {
            Transform current = root.transform;
            foreach (string part in path.Split('/'))
            {
                Transform next = current.Find(part);
                if (next == null) next = new GameObject(part, false, current).transform;
                current = next;
            }
            return current.gameObject;
        }

        // The component type of that simple (or full) name in any loaded assembly.
        static Type FindType(string name)
        {
            if (name.Length == 0) return null;
            Type found;
            if (types.TryGetValue(name, out found)) return found;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] all;
                try { all = a.GetTypes(); }
                catch (ReflectionTypeLoadException e) { all = e.Types; }
                foreach (Type t in all)
                    if (found == null && t != null && (t.Name == name || t.FullName == name) && typeof(Component).IsAssignableFrom(t))
                        found = t;
            }
            if (found == null) throw new TypeLoadException("No component type named " + name);
            types[name] = found;
            return found;
        }
    }
}
