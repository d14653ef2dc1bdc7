using UnityEngine;

/// <summary>
/// The device screen's pixel size and density. Off a device they come from Screen, at density 1.
/// </summary>
public static class DisplayMetricsAndroid
{
    public static int WidthPixels { get { return Screen.width; } }
    public static int HeightPixels { get { return Screen.height; } }
    public static float Density { get { return 1f; } }
}
