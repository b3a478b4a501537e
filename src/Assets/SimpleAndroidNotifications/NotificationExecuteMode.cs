/*
 * Three notification scheduling modes, explicitly numbered 0 to 2.
 */
using UnityEngine;


namespace Assets.SimpleAndroidNotifications
{
  public enum NotificationExecuteMode
  {
    Schedule=0,
    Exact=1,

    ExactAndAllowWhileIdle=2,
  }


}
