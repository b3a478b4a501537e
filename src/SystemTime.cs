/*
 * Gives wall-clock seconds from DateTime ticks and seconds elapsed since the class first
 * initialized.
 */
using System;

public static class SystemTime {
    static double _timeAtLaunch = time;
    public static double time {
        get {
            return System.DateTime.Now.Ticks * 1e-7;
        }
    }
    public static double timeSinceLaunch {
        get {
            return time - _timeAtLaunch;
        }
    }
}
