// Stand-in for UnbiasedTime: the machine's clock.
using System;

public static class UnbiasedTime
{
    public static DateTime Now
    {
        get { return DateTime.Now; }
    }
}
