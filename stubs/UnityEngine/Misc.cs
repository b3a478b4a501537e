// Stand-in for the Unity engine: small types (HideFlags, SerializeField, coroutines and their yields, GUILayout, enums, namespaces).
using System;
using System.Collections;

namespace UnityEngine
{
    [Flags]
    public enum HideFlags
    {
        None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSaveInEditor = 4, NotEditable = 8,
        DontSaveInBuild = 16, DontUnloadUnusedAsset = 32, DontSave = 52, HideAndDontSave = 61
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public enum Space { World, Self }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    // A running coroutine. What it yields says when it goes on: null the next frame, WaitForSeconds once
    // Time.time has advanced that far, a Coroutine or IEnumerator once that one has finished.
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        readonly IEnumerator routine;
        internal bool done;
        Coroutine waitFor;
        int resumeFrame;
        double resumeTime;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal bool Due()
        {
            if (waitFor != null) return waitFor.done;
            return Time.frameCount >= resumeFrame && Time.now >= resumeTime - 1e-6;
        }

        internal void Advance()
        {
            bool more;
            try { more = routine.MoveNext(); }
            catch { done = true; throw; }
            if (!more) { done = true; return; }
            object yielded = routine.Current;
            waitFor = null;
            resumeFrame = Time.frameCount + 1;
            resumeTime = 0;
            if (yielded is WaitForSeconds) resumeTime = Time.now + ((WaitForSeconds)yielded).seconds;
            else if (yielded is Coroutine) waitFor = (Coroutine)yielded;
            else if (yielded is IEnumerator) waitFor = owner.StartCoroutine((IEnumerator)yielded);
        }
    }

    // There is no GUI to lay out, so space takes nothing.
    public static class GUILayout
    {
        public static void Space(float pixels) { }
    }
}

namespace UnityEngine.SceneManagement { internal class NamespaceHolder { } }
namespace UnityEngine.UI { internal class NamespaceHolder { } }
namespace UnityEngine.Networking { internal class NamespaceHolder { } }
namespace UnityEngine.Purchasing { internal class NamespaceHolder { } }
