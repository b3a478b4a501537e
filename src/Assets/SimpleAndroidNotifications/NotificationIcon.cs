/*
 * Notification icon choices; only one value is declared.
 */
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
  public enum NotificationIcon {
    BBLL,
  }
}
