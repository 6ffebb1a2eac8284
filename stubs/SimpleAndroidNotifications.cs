// Stand-in for the Simple Android Notifications plug-in (Assets.SimpleAndroidNotifications): there is
// no device, so scheduled notifications are kept in a list and printed.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
    public enum NotificationIcon { Bell, Event }

    public static class NotificationManager
    {
        public static readonly List<string> Scheduled = new List<string>();

        public static int SendWithAppIcon(TimeSpan delay, string title, string message, Color smallIconColor, NotificationIcon smallIcon)
        {
            string note = "in " + delay + ": " + title.Trim() + " - " + message.Trim();
            Scheduled.Add(note);
            Debug.Log("Notification scheduled " + note);
            return Scheduled.Count;
        }
    }

    public class NotificationExample : MonoBehaviour
    {
        public static NotificationExample Instance;

        void Awake()
        {
            if (Instance == null) Instance = this;
        }

        public void CancelAll()
        {
            NotificationManager.Scheduled.Clear();
        }
    }
}
