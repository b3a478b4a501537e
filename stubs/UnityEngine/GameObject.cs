// Stand-in for the Unity engine: GameObject, a named object in the scene holding a Transform and components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        [NonSerialized] internal List<Component> components = new List<Component>();
        [NonSerialized] internal bool inScene;
        [NonSerialized] readonly Transform ownTransform;
        bool isActive = true;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, true, null) { }

        public GameObject(string name, params Type[] components) : this(name, true, null)
        {
            foreach (Type t in components) AddComponent(t);
        }

        // An object in the scene (under parent, or a root) or, for a prefab, outside it.
        internal GameObject(string name, bool inScene, Transform parent)
        {
            this.name = name;
            this.inScene = inScene;
            ownTransform = new Transform();
            Attach(ownTransform);
            if (parent != null) ownTransform.Link(parent);
            else if (inScene) Engine.roots.Add(this);
        }

        public Transform transform => ownTransform;

        public bool activeSelf { get { return isActive; } internal set { isActive = value; } }

        public bool activeInHierarchy => isActive && ((object)ownTransform.parent == null || ownTransform.parent.gameObject.activeInHierarchy);

        // Turning an object on wakes its components (Awake the first time, OnEnable); off sends OnDisable.
        public void SetActive(bool value)
        {
            if (isActive == value) return;
            bool was = activeInHierarchy;
            isActive = value;
            if (was == activeInHierarchy) return;
            if (value) Engine.Activate(this);
            else Engine.Deactivate(this);
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        // A MonoBehaviour added to an active object in the scene gets Awake and OnEnable at once.
        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && inScene && activeInHierarchy) Engine.Wake(mb);
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public Component GetComponent(Type type)
        {
            if (destroyed) return null;
            foreach (Component c in components)
                if (type.IsAssignableFrom(c.GetType())) return c;
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            Collect(found, false, true);
            return found.ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        // This object's components and its descendants', depth first, parent before children.
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            Collect(found, !includeInactive, false);
            return found.ToArray();
        }

        void Collect<T>(List<T> found, bool activeOnly, bool selfOnly)
        {
            if (destroyed || (activeOnly && !activeInHierarchy)) return;
            foreach (Component c in components)
                if (c is T) found.Add((T)(object)c);
            if (selfOnly) return;
            foreach (Transform child in ownTransform.children)
                child.gameObject.Collect(found, activeOnly, false);
        }

        // The first T on this object or its ancestors.
        public T GetComponentInParent<T>()
        {
            for (Transform t = ownTransform; t != null; t = t.parent)
            {
                Component c = t.gameObject.GetComponent(typeof(T));
                if (c != null) return (T)(object)c;
            }
            return default(T);
        }

        // Calls the named method (any access level, no or one parameter) on every MonoBehaviour of
        // this object; an object without one is left alone.
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            foreach (Component c in components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && !mb.destroyed) mb.Receive(methodName, value);
            }
        }

        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

        // The first active object in the scene with that name.
        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.SceneObjects(true))
                if (go.name == name) return go;
            return null;
        }
    }
}
