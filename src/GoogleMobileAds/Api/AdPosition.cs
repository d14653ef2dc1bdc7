using System;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Enum values defining 7 different positions for view positioning. For more information, see the
    /// documentation for setting up <code>AdView</code> positioning.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Seven fixed anchors. IBannerClient also accepts explicit x and y coordinates instead.
        /// </summary>
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
        Center,
    };
}
