// Stand-in for the IGAWorks Android plugin (IgaworksUnityAOS): Adbrix events and LiveOps local pushes, recorded and logged.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace IgaworksUnityAOS
{
    public static class IgaworksUnityPluginAOS
    {
        public enum AndroidNotificationPriority { PRIORITY_MIN, PRIORITY_LOW, PRIORITY_DEFAULT, PRIORITY_HIGH, PRIORITY_MAX }

        public enum AndroidNotificationVisibility { VISIBILITY_SECRET, VISIBILITY_PRIVATE, VISIBILITY_PUBLIC }

        public static class Adbrix
        {
            public static readonly List<string> Events = new List<string>();

            static Adbrix()
            {
                PlayerLoop.Resetting += Events.Clear;
            }

            public static void FirstTimeExperience(string name)
            {
                Record("FirstTimeExperience:" + name);
            }

            public static void Purchase(string orderId, string productId, string productName, double price, int quantity, string currency, string category)
            {
                Record("Purchase:" + string.Join(",", orderId, productId, productName, price.ToString(CultureInfo.InvariantCulture), quantity, currency, category));
            }

            private static void Record(string entry)
            {
                Events.Add(entry);
                Debug.Log("[Adbrix] " + entry);
            }
        }

        public static class LiveOps
        {
            public class ClientPush
            {
                public long DelaySeconds;
                public string Text;
            }

            public static readonly Dictionary<int, ClientPush> ScheduledPushes = new Dictionary<int, ClientPush>();

            static LiveOps()
            {
                PlayerLoop.Resetting += ScheduledPushes.Clear;
            }

            public static void SetNotificationOption(AndroidNotificationPriority priority, AndroidNotificationVisibility visibility)
            {
                Debug.Log("[LiveOps] notification option " + priority + ", " + visibility);
            }

            public static void SetNotificationIconStyle(string smallIcon, string largeIcon, string color)
            {
                Debug.Log("[LiveOps] notification icons " + smallIcon + ", " + largeIcon + ", " + color);
            }

            /// <summary>
            /// No notification is ever shown here: the push is only stored under its event id,
            /// replacing any with that id, and alwaysIsShown is ignored.
            /// </summary>
            public static void SetNormalClientPushEvent(long delaySeconds, string text, int eventId, bool alwaysIsShown)
            {
                ScheduledPushes[eventId] = new ClientPush { DelaySeconds = delaySeconds, Text = text };
                Debug.Log("[LiveOps] push " + eventId + " in " + delaySeconds + " s: " + text);
            }

            public static void CancelClientPushEvent(int eventId)
            {
                ScheduledPushes.Remove(eventId);
                Debug.Log("[LiveOps] push " + eventId + " cancelled");
            }
        }
    }
}
