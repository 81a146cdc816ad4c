using System;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
    /// <summary>
    /// Settings for one local notification: id, delay, title, message, the sound, vibration and
    /// light flags (all on by default), ticker text and icons.
    /// </summary>
    public class NotificationParams
    {
        public int Id;
        public TimeSpan Delay;
        public string Title;
        public string Message;
        public bool Sound = true;
        public bool Vibrate = true;
        public bool Light = true;
        public string Ticker;
        public NotificationIcon SmallIcon;
        public Color SmallIconColor;
        public string LargeIcon;
    }
}
