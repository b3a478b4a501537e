using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's state, its one caller, and a hidden lasting puppet for each state, for updates and
/// waits that belong to no object.
/// </summary>
public static class PuppetMaster {
    public static GameState gameState = GameState.PLAY_STATE;
    public static Caller caller = new Caller();

    static Dictionary<GameState, Puppet> staticPuppets = new Dictionary<GameState, Puppet>();

    public static Puppet GetStaticPuppet(GameState state) {
        Puppet puppet;
        if (!staticPuppets.TryGetValue(state, out puppet) || !puppet) {
            GameObject go = new GameObject("Puppet" + state);
            go.hideFlags = HideFlags.HideAndDontSave;
            UnityEngine.Object.DontDestroyOnLoad(go);
            puppet = go.AddComponent<Puppet>();
            puppet.gameState = state;
            staticPuppets[state] = puppet;
        }
        return puppet;
    }

    public static void WaitToDo(Action action, int ticks, string name = null, GameState state = GameState.PLAY_STATE) {
        GetStaticPuppet(state).WaitToDo(action, ticks, name);
    }

    public static void SetUpdate(Action action, string name, GameState state = GameState.PLAY_STATE) {
        GetStaticPuppet(state).SetUpdate(action, name);
    }
}
