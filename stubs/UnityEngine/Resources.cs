// Stand-in for the Unity engine: Resources, prefabs read from plain text files under Resources/ beside the program.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    // A prefab file holds one line a GameObject: first the root's component list "Type, Type", then
    // "child/path: Type, Type" (missing parents are made too; "child/path:" has no components);

    // "#" lines are comments. A component may set fields: "Type{field=value; field=child/path}", where
    // a field holding an object takes the child at that path; "Transform{localPosition=x y z}" places
    // the object. A prefab is not in the scene:
    // Instantiate clones it into the scene.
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
            List<KeyValuePair<Component, string>> settings = new List<KeyValuePair<Component, string>>();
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
                foreach (string entry in list.Split(','))
                {
                    string typeName = entry.Trim();
                    int brace = typeName.IndexOf('{');
                    Type type = FindType(brace < 0 ? typeName : typeName.Substring(0, brace));
                    if (type == null) continue;
                    Component component = type == typeof(Transform) ? target.transform : target.AddComponent(type);
                    if (brace >= 0) settings.Add(new KeyValuePair<Component, string>(component, typeName.Substring(brace + 1).TrimEnd('}')));
                }
            }
            foreach (KeyValuePair<Component, string> setting in settings)
                foreach (string assignment in setting.Value.Split(';'))
                    Set(root, setting.Key, assignment.Split('='));
            return root;
        }

        static void Set(GameObject root, Component component, string[] assignment)
        {
            FieldInfo field = null;
            for (Type t = component.GetType(); field == null && t != null; t = t.BaseType)
                field = t.GetField(assignment[0].Trim(), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            PropertyInfo property = field == null ? component.GetType().GetProperty(assignment[0].Trim()) : null;
            Type type = field != null ? field.FieldType : property.PropertyType;
            string text = assignment[1].Trim();
            object value;
            if (type == typeof(Vector3))
            {
                string[] xyz = text.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                value = new Vector3(Number(xyz[0]), Number(xyz[1]), Number(xyz[2]));
            }
            else if (typeof(Object).IsAssignableFrom(type))
            {
                GameObject go = root.transform.Find(text).gameObject;
                value = type == typeof(GameObject) ? (object)go : go.GetComponent(type);
            }
            else if (type.IsEnum) value = Enum.Parse(type, text);
            else value = Convert.ChangeType(text, type, System.Globalization.CultureInfo.InvariantCulture);
            if (field != null) field.SetValue(component, value);
            else property.SetValue(component, value);
        }

        static float Number(string text) => float.Parse(text, System.Globalization.CultureInfo.InvariantCulture);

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
