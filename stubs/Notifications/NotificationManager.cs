// Stand-in for Simple Android Notifications: no device; the scheduled notifications are a list that CancelAll clears.
using System.Collections.Generic;

namespace Assets.SimpleAndroidNotifications
{
    public static class NotificationManager
    {
        public static List<string> scheduled = new List<string>();
        public static int cancelCount;

        public static void CancelAll()
        {
            scheduled.Clear();
            cancelCount++;
        }
    }
}
