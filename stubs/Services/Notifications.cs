// Stand-in for the Simple Android Notifications plugin (Assets.SimpleAndroidNotifications). Not
// that plugin: nothing reaches a device; it keeps the scheduled notifications by id, prints each
// one it schedules or cancels, and a new one with the same id replaces the old.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
    public static class NotificationManager
    {
        public class Action
        {
        }

        static Dictionary<int, string> sScheduled = new Dictionary<int, string>();

        public static int SendNotification(int id, TimeSpan delay, string title, string message, Color32 smallIconColor, bool sound = true, bool vibrate = true, bool lights = true, string bigIcon = "", string soundName = null, string channel = "default", params Action[] actions)
        {
            DateTime tWhen = DateTime.Now + delay;
            sScheduled[id] = title + ": " + message;
            Debug.Log("[notification] #" + id + " at " + tWhen.ToString("yyyy-MM-dd HH:mm") + " \"" + title + "\" " + message);
            return id;
        }

        public static void CancelNotification(int id)
        {
            if (sScheduled.Remove(id))
            {
                Debug.Log("[notification] #" + id + " cancelled");
            }
        }
    }
}
