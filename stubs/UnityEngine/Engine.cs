// Stand-in for the Unity engine: Engine, the host's frame loop, and the scene's lifecycle (activation, destruction).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // The host's one API of its own: it steps frames, pauses the application and starts a new scene.
    public static class Engine
    {
        internal static List<GameObject> roots = new List<GameObject>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        static List<Object> doomed = new List<Object>();
        static List<KeyValuePair<Object, double>> doomedLater = new List<KeyValuePair<Object, double>>();
        static bool inFrame;
        // Run after each frame's GUI pass.
        internal static Action guiPassEnded;

        // One frame: time advances 1/60 s; each active, enabled MonoBehaviour gets Start (the first time)
        // and Update; due coroutines go on; then LateUpdate, then OnGUI; then the objects destroyed in
        // the frame go.
        // Objects made during the frame join from the next one.
        public static void Step()
        {
            Time.Advance();
            Input.BeginFrame();
            List<MonoBehaviour> scripts = new List<MonoBehaviour>();
            foreach (GameObject go in SceneObjects(true))
                foreach (Component c in go.components)
                    if (c is MonoBehaviour) scripts.Add((MonoBehaviour)c);
            inFrame = true;
            try
            {
                foreach (MonoBehaviour mb in scripts)
                {
                    if (!Runs(mb)) continue;
                    if (!mb.started)
                    {
                        mb.started = true;
                        mb.Call("Start");
                    }
                    if (Runs(mb)) mb.Call("Update");
                }
                foreach (Coroutine c in coroutines.ToArray())
                    if (!c.done && c.Due()) c.Advance();
                coroutines.RemoveAll(IsDone);
                foreach (MonoBehaviour mb in scripts)
                    if (mb.started && Runs(mb)) mb.Call("LateUpdate");
                foreach (MonoBehaviour mb in scripts)
                    if (mb.started && Runs(mb)) mb.Call("OnGUI");
                if (guiPassEnded != null) guiPassEnded();
            }
            finally
            {
                inFrame = false;
                Input.EndFrame();
            }
            for (int i = doomedLater.Count - 1; i >= 0; i--)
                if (Time.now >= doomedLater[i].Value - 1e-6)
                {
                    doomed.Add(doomedLater[i].Key);
                    doomedLater.RemoveAt(i);
                }
            while (doomed.Count > 0)
            {
                Object o = doomed[0];
                doomed.RemoveAt(0);
                DestroyNow(o);
            }
        }

        public static void Run(int frames)
        {
            for (int i = 0; i < frames; i++) Step();
        }

        // Sends OnApplicationPause(paused) to every active, enabled MonoBehaviour.
        public static void ApplicationPause(bool paused)
        {
            foreach (GameObject go in SceneObjects(true))
                foreach (Component c in go.components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null && mb.isActiveAndEnabled) mb.Call("OnApplicationPause", paused);
                }
        }

        // A new scene: every object in the scene is destroyed, the prefab cache emptied, Time back to 0,
        // Random reseeded, Input cleared and the level back to "Main".
        public static void Reset()
        {
            try
            {
                foreach (GameObject go in roots.ToArray()) DestroyNow(go);
            }
            finally
            {
                roots.Clear();
                coroutines.Clear();
                doomed.Clear();
                doomedLater.Clear();
                inFrame = false;
                Resources.Reset();
                Time.Reset();
                Random.Reseed();
                Input.Reset();
                Application.loadedLevelName = "Main";
            }
        }

        static bool Runs(MonoBehaviour mb) => !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy;

        static bool IsDone(Coroutine c) => c.done;

        // The scene's objects, roots in creation order, each followed by its children.
        internal static List<GameObject> SceneObjects(bool activeOnly)
        {
            List<GameObject> all = new List<GameObject>();
            foreach (GameObject root in roots) AddTree(root, activeOnly, all);
            return all;
        }

        static void AddTree(GameObject go, bool activeOnly, List<GameObject> all)
        {
            if (activeOnly && !go.activeSelf) return;
            all.Add(go);
            foreach (Transform child in go.transform.children) AddTree(child.gameObject, activeOnly, all);
        }

        // Awake the first time, then OnEnable if enabled; only on an active object in the scene.
        internal static void Wake(MonoBehaviour mb)
        {
            GameObject go = mb.gameObject;
            if (mb.destroyed || !go.inScene || !go.activeInHierarchy) return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                mb.Call("Awake");
            }
            if (mb.enabled && !mb.onEnableSent && !mb.destroyed && go.activeInHierarchy)
            {
                mb.onEnableSent = true;
                mb.Call("OnEnable");
            }
        }

        // Wakes the scripts of an object that has become active and of its active children, parent first.
        internal static void Activate(GameObject go)
        {
            if (!go.inScene) return;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour) Wake((MonoBehaviour)c);
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) Activate(child.gameObject);
        }

        // OnDisable and the end of coroutines for an object that has gone inactive and its children.
        internal static void Deactivate(GameObject go)
        {
            if (!go.inScene) return;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour) Disable((MonoBehaviour)c);
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) Deactivate(child.gameObject);
        }

        static void Disable(MonoBehaviour mb)
        {
            StopCoroutines(mb);
            if (!mb.onEnableSent) return;
            mb.onEnableSent = false;
            mb.Call("OnDisable");
        }

        internal static void StopCoroutines(MonoBehaviour mb)
        {
            foreach (Coroutine c in coroutines)
                if ((object)c.owner == mb) c.done = true;
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj == null) return;
            if (t > 0) doomedLater.Add(new KeyValuePair<Object, double>(obj, Time.now + t));
            else if (inFrame) doomed.Add(obj);
            else DestroyNow(obj);
        }

        // Destroys at once: OnDisable, OnDestroy, then the object and its children count as null.
        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            GameObject go = obj as GameObject;
            Component component = obj as Component;
            if (go != null)
            {
                if (go.activeInHierarchy) Deactivate(go);
                SendDestroy(go);
                Transform parent = go.transform.parent;
                if ((object)parent != null) parent.children.Remove(go.transform);
                else roots.Remove(go);
                MarkDestroyed(go);
            }
            else if (component != null)
            {
                MonoBehaviour mb = component as MonoBehaviour;
                if (mb != null)
                {
                    Disable(mb);
                    if (mb.awoken) mb.Call("OnDestroy");
                }
                component.gameObject.components.Remove(component);
                component.destroyed = true;
            }
            else obj.destroyed = true;
        }

        static void SendDestroy(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && mb.awoken && !mb.destroyed) mb.Call("OnDestroy");
            }
            foreach (Transform child in go.transform.children.ToArray()) SendDestroy(child.gameObject);
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            foreach (Transform child in go.transform.children) MarkDestroyed(child.gameObject);
        }
    }
}
