/*
 * Checks StartScene on a fresh launch and on a relaunch into the same folder, and checks that
 * SaveObject.Save followed by Initialize restores records and the cloud copy. Each test starts
 * from Play.Launch, so the save records read here come from that launch or from the file it
 * reloads.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests {
    [Fact]
    public void StartLoadsOrMakesTheSaveBehindTheSaleExpiryAndTicksTheClock() {
        string folder = Play.Launch();
        Play.StartScene();

        Assert.False(Master.isSale);
        Assert.Equal(string.Empty, Master.occasion);
        Assert.Equal(60, Application.targetFrameRate);
        Assert.NotNull(UI.camera);
        Assert.NotNull(RealTimeClock.instance);
        double before = SaveObject.Get<Times>().now;
        Engine.Run(61);
        // Sixty-one frames are enough for the clock to move Times.now forward.
        Assert.True(SaveObject.Get<Times>().now > before);

        SaveObject.Get<Progress>().money = 1234;
        SaveObject.Get<KongStats>().nP = 2;
        SaveObject.Save();
        Assert.True(File.Exists(Path.Combine(folder, "_save_")));

        // Relaunching into the same folder loads the _save_ file written above instead of making a
        // new one.
        Play.Launch(folder);
        Play.StartScene();
        Assert.Equal(1234, SaveObject.Get<Progress>().money);
        Assert.Equal(2, SaveObject.Get<KongStats>().nP);
        Assert.False(Master.isSale);
    }

    [Fact]
    public void SaveWritesTheRecordsAndCloudCopyAndInitializeReadsThemBack() {
        Play.Launch();
        Play.StartScene();
        int updates = 0;
        // Only one SaveUpdated is expected across the Save and Initialize below.
        Master.caller.Listen("SaveUpdated", () => updates++);
        SaveObject.Get<Times>().flashSold.Add("t10_starter");
        SaveObject.Get<Progress>().chiliBomb = 3;
        SaveObject.progressCloud = FPI.RealProgress();
        SaveObject.Save();
        // Zeroed after saving, so the 3 seen after Initialize can only come from the file.
        SaveObject.Get<Progress>().chiliBomb = 0;

        Assert.True(SaveObject.Initialize("_save_"));
        Assert.Equal(1, updates);
        Assert.Equal(3, SaveObject.Get<Progress>().chiliBomb);
        Assert.Equal(3, SaveObject.progressCloud.chiliBomb);
        Assert.Contains("t10_starter", SaveObject.Get<Times>().flashSold);
        // A name with no save returns false, and Progress then reports 0 rather than the 3 stored
        // under _save_.
        Assert.False(SaveObject.Initialize("_other_"));
        Assert.Equal(0, SaveObject.Get<Progress>().chiliBomb);
    }
}
