// Stand-in for the AppLovin Unity plugin (global AppLovin class): initializing only logs a line.
using UnityEngine;

public static class AppLovin
{
    public static void InitializeSdk()
    {
        Debug.Log("[AppLovin] SDK initialized");
    }
}
