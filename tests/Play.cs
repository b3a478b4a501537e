using System;
using System.IO;
using System.Reflection;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// How the tests play the game: each begins as a new launch of the program would (a new scene, the
/// once-per-process starts undone), and the start scene is made as the host makes it.
/// </summary>
static class Play {
    /// <summary>
    /// A new launch with its own save folder, or the folder of an earlier launch.
    /// </summary>
    public static string Launch(string saveFolder = null) {
        Engine.Reset();
        PuppetMaster.caller = new Caller();
        PuppetMaster.gameState = GameState.PLAY_STATE;
        UIControl.canControl = true;
        FPI.bonusPercentAppear = null;
        Loto.isSuper = false;
        RealTimeClock.stopDoublemoneyDecrease = false;
        MissionMaster2.counts.Clear();
        Undo(typeof(Master), "mandatoryInitialized");
        Undo(typeof(RealTimeClock), "initialized");
        saveFolder = saveFolder ?? Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("GAME_DATA", saveFolder);
        return saveFolder;
    }

    static void Undo(Type type, string flag) {
        type.GetField(flag, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
    }

    /// <summary>
    /// The start scene: the game camera, the hero and the FPI object, whose Awake starts the game.
    /// </summary>
    public static GameObject StartScene() {
        new GameObject("gameCamera", typeof(Camera), typeof(Cameraman), typeof(GameHelper));
        GameObject hero = new GameObject("hero", typeof(Puppet), typeof(FakeCollider), typeof(tk2dSpriteAnimator), typeof(MainChar));
        new GameObject("FPI", typeof(FPI));
        return hero;
    }
}
