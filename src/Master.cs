/*
 * Holds global game settings and runs start-up once: it loads the save, works out whether the sale
 * window is still open, then initializes UI and GameMaster and applies the 60 fps target.
 */
using System;

using Assets.Scripts.UI.NewGUI;

using CodeStage.AntiCheat.ObscuredTypes;

using UnityEngine;
using UnityEngine.Purchasing;

using DG.Tweening;

public static class Master
{
    private static int framerate = 60;
    public static int version = 11;

    public static bool isContentUpdate = true;

    public static bool isHolidayEvent { get { return !string.IsNullOrEmpty(occasion); } }

    public static string occasion;

    public static TimeSpan timeTillEventFinished;

    public static bool isSale = true;

    public static bool ingame { get { return GameMaster.ingame; } }
    public static Caller caller { get { return PuppetMaster.caller; } }

    private static bool mandatoryInitialized = false;

    public static void MandatoryInitialize()
    {
        // Repeated calls return here and do nothing.
        if (mandatoryInitialized)
            return;

        mandatoryInitialized = true;

        if (SaveObject.Initialize("_save_")) { }

        // Once the cutoff has passed, isSale turns false and occasion is emptied, which also turns
        // isHolidayEvent false.
        if (isHolidayEvent || isSale)
        {
            var d = new DateTime(2018, 1, 3);
            timeTillEventFinished = d - DateTime.Now;
            isSale = DateTime.Now < d;
            if (!isSale)
            {
                occasion = string.Empty;
            }
        }

        UI.Initialize();
        GameMaster.Initialize();

        ChangeFrameRate();
    }

    public static void ChangeFrameRate()
    {
        
        Application.targetFrameRate = framerate;
    }
}
