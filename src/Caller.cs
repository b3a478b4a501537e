using System;
using System.Collections.Generic;

/// <summary>
/// Named events: Call runs every listener of a name, Echo asks every echo listener of a name and
/// gathers the answers. A delegate listens once to a name.
/// </summary>
public class Caller {
    Dictionary<string, List<Delegate>> listeners = new Dictionary<string, List<Delegate>>();
    Dictionary<string, List<Delegate>> echoes = new Dictionary<string, List<Delegate>>();

    static void Add(Dictionary<string, List<Delegate>> all, string name, Delegate d) {
        List<Delegate> list;
        if (!all.TryGetValue(name, out list)) {
            list = new List<Delegate>();
            all[name] = list;
        }
        if (!list.Contains(d))
            list.Add(d);
    }

    static void Remove(Dictionary<string, List<Delegate>> all, string name, Delegate d) {
        List<Delegate> list;
        if (all.TryGetValue(name, out list))
            list.Remove(d);
    }

    /// <summary>
    /// A copy, so listeners may add or remove listeners while they run.
    /// </summary>
    static List<Delegate> Get(Dictionary<string, List<Delegate>> all, string name) {
        List<Delegate> list;
        if (!all.TryGetValue(name, out list))
            return new List<Delegate>();
        return new List<Delegate>(list);
    }

    public void Listen(string name, Action action) { Add(listeners, name, action); }
    public void Listen<T>(string name, Action<T> action) { Add(listeners, name, action); }
    public void CancelListen(string name, Action action) { Remove(listeners, name, action); }
    public void CancelListen<T>(string name, Action<T> action) { Remove(listeners, name, action); }
    public void CancelListen(string name, Delegate action) { Remove(listeners, name, action); }
    public void ListenEcho(string name, Func<bool> echo) { Add(echoes, name, echo); }
    public void ListenEcho<T>(string name, Func<T> echo) { Add(echoes, name, echo); }
    public void CancelListenEcho(string name, Func<bool> echo) { Remove(echoes, name, echo); }
    public void CancelListenEcho<T>(string name, Func<T> echo) { Remove(echoes, name, echo); }

    public void Call(string name) {
        foreach (Delegate d in Get(listeners, name)) {
            if (d is Action)
                ((Action)d)();
        }
    }

    /// <summary>
    /// Listeners that take the argument get it; those that take none are called too.
    /// </summary>
    public void Call<T>(string name, T arg) {
        foreach (Delegate d in Get(listeners, name)) {
            if (d is Action<T>)
                ((Action<T>)d)(arg);
            else if (d is Action)
                ((Action)d)();
        }
    }

    /// <summary>
    /// True when any listener answers true; every listener is asked.
    /// </summary>
    public bool Echo(string name) {
        bool any = false;
        foreach (Delegate d in Get(echoes, name)) {
            if (d is Func<bool> && ((Func<bool>)d)())
                any = true;
        }
        return any;
    }

    /// <summary>
    /// Every answer that is not null.
    /// </summary>
    public T[] Echo<T>(string name) {
        List<T> answers = new List<T>();
        foreach (Delegate d in Get(echoes, name)) {
            if (d is Func<T>) {
                T answer = ((Func<T>)d)();
                if (answer != null)
                    answers.Add(answer);
            }
        }
        return answers.ToArray();
    }
}
