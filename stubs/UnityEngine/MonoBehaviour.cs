// Stand-in for the Unity engine: MonoBehaviour, a script whose messages (Awake, Update, ...) are found by reflection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        static Dictionary<Type, Dictionary<string, MethodInfo>> found = new Dictionary<Type, Dictionary<string, MethodInfo>>();

        [NonSerialized] internal bool awoken;
        [NonSerialized] internal bool started;
        [NonSerialized] internal bool onEnableSent;

        // Runs the coroutine at once to its first yield; it then goes on in the frame loop.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy || !gameObject.inScene)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine(this, routine);
            Engine.coroutines.Add(c);
            c.Advance();
            return c;
        }

        public void StopAllCoroutines() { Engine.StopCoroutines(this); }

        internal override void EnabledChanged()
        {
            if (gameObject == null || !awoken || !gameObject.activeInHierarchy) return;
            if (enabled && !onEnableSent)
            {
                onEnableSent = true;
                Call("OnEnable");
            }
            else if (!enabled && onEnableSent)
            {
                onEnableSent = false;
                Call("OnDisable");
            }
        }

        // Calls the parameterless message of that name, if the script has one.
        internal void Call(string message) { InvokeMessage(Find(GetType(), message, 0), null); }

        internal void Call(string message, object arg) { InvokeMessage(Find(GetType(), message, 1), new object[] { arg }); }

        // SendMessage's side: the method taking the value if given (else the parameterless one), or the other.
        internal void Receive(string message, object value)
        {
            int first = value != null ? 1 : 0;
            MethodInfo m = Find(GetType(), message, first);
            if (m == null) m = Find(GetType(), message, 1 - first);
            if (m != null) InvokeMessage(m, m.GetParameters().Length == 1 ? new object[] { value } : null);
        }

        void InvokeMessage(MethodInfo m, object[] args)
        {
            if (m != null) m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        // The most derived method of that name and parameter count, any access level, above MonoBehaviour.
        static MethodInfo Find(Type type, string name, int parameters)
        {
            Dictionary<string, MethodInfo> byName;
            if (!found.TryGetValue(type, out byName))
            {
                byName = new Dictionary<string, MethodInfo>();
                found[type] = byName;
            }
            string key = name + "/" + parameters;
            MethodInfo result;
            if (byName.TryGetValue(key, out result)) return result;
            BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != typeof(MonoBehaviour) && result == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(flags))
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == parameters)
                    {
                        result = m;
                        break;
                    }
            byName[key] = result;
            return result;
        }
    }
}
