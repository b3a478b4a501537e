// The host's part: makes the start scene's objects, runs the engine loop for the number of frames
// given as the argument (600 by default), and prints a line a second of what the game holds.
using System;
using UnityEngine;

public static class Program {
    public static void Main(string[] args) {
        int frames = args.Length > 0 ? int.Parse(args[0]) : 600;

        GameObject camera = new GameObject("gameCamera", typeof(Camera), typeof(Cameraman), typeof(GameHelper));
        GameObject hero = new GameObject("hero", typeof(Puppet), typeof(FakeCollider), typeof(tk2dSpriteAnimator), typeof(Renderer), typeof(MainChar));
        new GameObject("AnchorPunchGlove").transform.parent = hero.transform;
        hero.transform.position = new Vector3(0, 300, 0);
        new GameObject("FPI", typeof(FPI));

        Console.WriteLine("save folder: " + Application.persistentDataPath);
        for (int frame = 1; frame <= frames; frame++) {
            Engine.Step();
            if (frame % 60 == 0) {
                Times times = SaveObject.Get<Times>();
                Console.WriteLine("second " + frame / 60 + ": pinata ready " + times.pinataReady
                    + ", sale " + (Master.isSale || SaveObject.Get<Progress>().wasInSale)
                    + ", hero at " + hero.transform.position.x + "," + hero.transform.position.y);
            }
        }
        SaveObject.Save();
    }
}
