using System;

public static class SystemTime {
    static double _timeAtLaunch = time;
    public static double time {
        get {
            var timeStamp = System.DateTime.Now.Ticks;
            // Ticks count 100-nanosecond units, so scaling by 1e-7 gives seconds.
            double dt = (double)timeStamp * 1e-7;
            return dt;
        }
    }
    public static double timeSinceLaunch {
        get {
            return time - _timeAtLaunch;
        }
    }
}
