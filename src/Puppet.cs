using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Runs an object's named updates, waits and tweens, and the events it listens to, and pools it.
/// Its updates and waits run only while the game is in the puppet's state (ALL and Undefined: in
/// every state).
/// </summary>
public class Puppet : Pooled {
    public GameState gameState = GameState.PLAY_STATE;
    public PuppetTime time = new PuppetTime();

    class Job {
        public string name;
        public Action action;
        public UpdatePhase phase;
        public int priority;
        public float ticks;
        public int count = -1;
    }

    List<Job> updates = new List<Job>();
    List<Job> waits = new List<Job>();
    Dictionary<string, Tween[]> tweens = new Dictionary<string, Tween[]>();
    List<KeyValuePair<string, Delegate>> listens = new List<KeyValuePair<string, Delegate>>();

    public static GameObject instantiate(string path, Transform parent = null) {
        return instantiate(path, Vector3.zero, parent);
    }

    public static GameObject instantiate(string path, Vector3 position, Transform parent = null) {
        GameObject go = Pooled.instantiate(path, position, GetStack(path));
        if (parent != null)
            go.transform.parent = parent;
        return go;
    }

    /// <summary>
    /// A copy of an object already in the scene, active or hidden as it is; it is not pooled by prefab.
    /// </summary>
    public static GameObject instantiate(GameObject original) {
        GameObject go = (GameObject)UnityEngine.Object.Instantiate(original);
        go.SendMessage("OnInstantiate", SendMessageOptions.DontRequireReceiver);
        return go;
    }

    /// <summary>
    /// Its time goes back to normal, to be spawned again as new.
    /// </summary>
    public override void Pool() {
        CancelEverything();
        time.FinishTimeScale();
        base.Pool();
    }

    bool runs {
        get { return gameState == GameState.ALL || gameState == GameState.Undefined || gameState == PuppetMaster.gameState; }
    }

    void Update() {
        if (!runs)
            return;
        // A wait set during this update counts from the next one.
        Job[] due = waits.ToArray();
        foreach (Job job in updates.ToArray()) {
            if (!updates.Contains(job))
                continue;
            if (job.count > 0 && --job.count == 0)
                updates.Remove(job);
            job.action();
        }
        foreach (Job job in due) {
            if (!waits.Contains(job))
                continue;
            job.ticks -= job.phase == UpdatePhase.TimeScalable ? time.timeScale : 1;
            if (job.ticks <= 0) {
                waits.Remove(job);
                job.action();
            }
        }
    }

    static void RemoveNamed(List<Job> jobs, string name) {
        for (int i = jobs.Count; i-- > 0; )
            if (jobs[i].name == name)
                jobs.RemoveAt(i);
    }

    /// <summary>
    /// Runs action each update under name, replacing the update of that name; null removes it.
    /// Higher priorities run first.
    /// </summary>
    public void SetUpdate(Action action, string name, UpdatePhase phase = UpdatePhase.Update, int priority = 0) {
        SetLimitedUpdate(action, name, -1, phase, priority);
    }

    /// <summary>
    /// Like SetUpdate, for count updates only; a count of 0 removes it.
    /// </summary>
    public void SetLimitedUpdate(Action action, string name, int count, UpdatePhase phase = UpdatePhase.Update, int priority = 0) {
        RemoveNamed(updates, name);
        if (action == null || count == 0)
            return;
        int at = 0;
        while (at < updates.Count && updates[at].priority >= priority)
            at++;
        updates.Insert(at, new Job { name = name, action = action, phase = phase, priority = priority, count = count });
    }

    /// <summary>
    /// Runs action after ticks updates (time-scaled ticks for TimeScalable); a named wait replaces
    /// the pending one of that name.
    /// </summary>
    public void WaitToDo(Action action, int ticks, string name = null, UpdatePhase phase = UpdatePhase.Update) {
        if (name != null)
            RemoveNamed(waits, name);
        waits.Add(new Job { name = name, action = action, phase = phase, ticks = ticks });
    }

    /// <summary>
    /// Keeps the tweens under name, killing the ones kept there before.
    /// </summary>
    public void Tween(string name, params Tween[] newTweens) {
        CancelTween(name);
        tweens[name] = newTweens;
    }

    public void CancelUpdate(string name) { RemoveNamed(updates, name); }
    public void CancelWaitToDo(string name) { RemoveNamed(waits, name); }

    public void CancelTween(string name) {
        Tween[] old;
        if (!tweens.TryGetValue(name, out old))
            return;
        tweens.Remove(name);
        foreach (Tween t in old)
            t.Kill();
    }

    public void Listen(string name, Action action) {
        PuppetMaster.caller.Listen(name, action);
        listens.Add(new KeyValuePair<string, Delegate>(name, action));
    }

    public void Listen<T>(string name, Action<T> action) {
        PuppetMaster.caller.Listen(name, action);
        listens.Add(new KeyValuePair<string, Delegate>(name, action));
    }

    public void CancelListen(string name, Action action) {
        PuppetMaster.caller.CancelListen(name, action);
        listens.Remove(new KeyValuePair<string, Delegate>(name, action));
    }

    public void CancelListen<T>(string name, Action<T> action) {
        PuppetMaster.caller.CancelListen(name, action);
        listens.Remove(new KeyValuePair<string, Delegate>(name, action));
    }

    public void CancelEverything() {
        updates.Clear();
        waits.Clear();
        foreach (string name in new List<string>(tweens.Keys))
            CancelTween(name);
        foreach (KeyValuePair<string, Delegate> l in listens)
            PuppetMaster.caller.CancelListen(l.Key, l.Value);
        listens.Clear();
    }

    void OnDestroy() {
        CancelEverything();
    }
}
