using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An object spawned from a prefab and given back to its stack instead of destroyed, to be reused
/// by the next spawn of the same prefab.
/// </summary>
public class Pooled : MonoBehaviour {
    public Stack<GameObject> stack;

    static Dictionary<string, Stack<GameObject>> stacks = new Dictionary<string, Stack<GameObject>>();

    public static Stack<GameObject> GetStack(string path) {
        Stack<GameObject> stack;
        if (!stacks.TryGetValue(path, out stack)) {
            stack = new Stack<GameObject>();
            stacks[path] = stack;
        }
        return stack;
    }

    /// <summary>
    /// Reuses a pooled object when the stack holds one, else makes one from the prefab at path; the
    /// object then gets OnInstantiate where it stands.
    /// </summary>
    public static GameObject instantiate(string path, Vector3 position, Stack<GameObject> stack) {
        GameObject go = null;
        while (go == null && stack.Count > 0)
            go = stack.Pop();
        if (go == null) {
            go = (GameObject)Object.Instantiate(Resources.Load(path));
            go.name = path.Substring(path.LastIndexOf('/') + 1);
            go.GetComponent<Pooled>().stack = stack;
        }
        go.transform.position = position;
        go.SetActive(true);
        go.SendMessage("OnInstantiate", SendMessageOptions.DontRequireReceiver);
        return go;
    }

    /// <summary>
    /// Hides the object and puts it back on its stack; pooling it twice keeps one entry.
    /// </summary>
    public virtual void Pool() {
        if (stack != null && stack.Contains(gameObject))
            return;
        SendMessage("OnPool", SendMessageOptions.DontRequireReceiver);
        gameObject.SetActive(false);
        if (stack != null)
            stack.Push(gameObject);
    }
}
