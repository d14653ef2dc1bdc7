/*
 * A lazily created single instance forwards push settings and analytics events to the
 * IgaworksUnityPluginAOS plug-in: notification options, icon style and client push events go to
 * LiveOps, first-time and purchase events to Adbrix. Every method passes its arguments through
 * unchanged and keeps no state of its own, so the meaning and limits of the values are the
 * plug-in's. A push scheduled with an eventId is withdrawn by calling cancelPushEvent with the
 * same id.
 */
using UnityEngine;
using IgaworksUnityAOS;

/// <summary>
/// Hands analytics events and local push notifications on to the IGAWorks plug-in.
/// </summary>
public class AdbrixManager
{
    static AdbrixManager Instance;

    public static AdbrixManager GetInstance()
    {
        if (Instance == null)
        {
            Instance = new AdbrixManager();
        }
        return Instance;
    }

    public void SetNotificationOption(IgaworksUnityPluginAOS.AndroidNotificationPriority priority, IgaworksUnityPluginAOS.AndroidNotificationVisibility visibility)
    {
        IgaworksUnityPluginAOS.LiveOps.SetNotificationOption(priority, visibility);
    }

    public void SetNotificationIconStyle(string smallIcon, string largeIcon, string color)
    {
        IgaworksUnityPluginAOS.LiveOps.SetNotificationIconStyle(smallIcon, largeIcon, color);
    }

    public void SetNormalClientPushEvent(long second, string contentText, int eventId, bool alwaysIsShown)
    {
        IgaworksUnityPluginAOS.LiveOps.SetNormalClientPushEvent(second, contentText, eventId, alwaysIsShown);
    }

    public void cancelPushEvent(int eventId)
    {
        IgaworksUnityPluginAOS.LiveOps.CancelClientPushEvent(eventId);
    }

    public void LogEventFirstTime(string eventName)
    {
        IgaworksUnityPluginAOS.Adbrix.FirstTimeExperience(eventName);
    }

    public void LogEventInAppPurchasing(string orderId, string productId, string productName, double price, int quantity, string currency, string category)
    {
        IgaworksUnityPluginAOS.Adbrix.Purchase(orderId, productId, productName, price, quantity, currency, category);
    }
}
