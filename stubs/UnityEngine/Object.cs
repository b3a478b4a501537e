// Stand-in for the Unity engine: Object, the base of engine objects: identity, the engine's null, Destroy and Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    // A destroyed Object compares equal to null and converts to false. Fields marked [NonSerialized]
    // are the engine's own bookkeeping: Instantiate does not copy them.
    public class Object
    {
        static int nextId = 1;
        [NonSerialized] int id = nextId++;
        [NonSerialized] internal bool destroyed;
        [NonSerialized] string objectName = "";

        public HideFlags hideFlags;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public int GetInstanceID() => id;

        // A GameObject goes at the end of the current frame (at once outside a frame) or after t seconds.
        public static void Destroy(Object obj, float t = 0) { Engine.Destroy(obj, t); }

        public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }

        // The stand-in never unloads a scene, so every object already outlives scene loads.
        public static void DontDestroyOnLoad(Object target) { }

        public static Object Instantiate(Object original) => Clone(original, false, Vector3.zero, Quaternion.identity);

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Clone(original, true, position, rotation);
        }

        public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed;
            bool bNull = (object)b == null || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => (object)o != null && !o.destroyed;

        public override bool Equals(object other)
        {
            if (other != null && !(other is Object)) return false;
            return this == (Object)other;
        }

        public override int GetHashCode() => id;

        public override string ToString() => name + " (" + GetType().FullName + ")";

        // Clones a GameObject (or a component's GameObject) with its children and components into the
        // scene, then wakes it; any other Object is copied as it is.
        static Object Clone(Object original, bool place, Vector3 position, Quaternion rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            Component asComponent = original as Component;
            GameObject source = asComponent != null ? asComponent.gameObject : original as GameObject;
            if (source == null)
            {
                Object copy = (Object)original.MemberwiseClone();
                copy.destroyed = false;
                copy.id = nextId++;
                return copy;
            }

            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject root = CloneTree(source, null, map);
            root.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
            if (place)
            {
                root.transform.position = position;
                root.transform.rotation = rotation;
            }
            if (root.activeSelf) Engine.Activate(root);
            return map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name, true, parent);
            copy.hideFlags = source.hideFlags;
            copy.activeSelf = source.activeSelf;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(cc);
                map[c] = cc;
            }
            foreach (Transform child in source.transform.children)
                CloneTree(child.gameObject, copy.transform, map);
            return copy;
        }

        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = from.GetType(); t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(flags))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    f.SetValue(to, CopyValue(f.GetValue(from), f.GetValue(to), map));
                }
            }
        }

        // Objects of the cloned hierarchy map to their copies; arrays and lists are copied; another
        // object is shared, unless the clone's own field initializer already made it one.
        static object CopyValue(object value, object own, Dictionary<Object, Object> map)
        {
            if (value == null) return null;
            Object obj = value as Object;
            if ((object)obj != null)
            {
                Object copy;
                return map.TryGetValue(obj, out copy) ? copy : obj;
            }
            Type type = value.GetType();
            if (type.IsValueType || value is string) return value;
            if (type.IsArray && type.GetArrayRank() == 1)
            {
                Array from = (Array)value;
                Array to = Array.CreateInstance(type.GetElementType(), from.Length);
                for (int i = 0; i < from.Length; i++) to.SetValue(CopyValue(from.GetValue(i), null, map), i);
                return to;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList to = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value) to.Add(CopyValue(item, null, map));
                return to;
            }
            return own != null ? own : value;
        }
    }
}
