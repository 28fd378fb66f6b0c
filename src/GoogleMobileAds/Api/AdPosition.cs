namespace GoogleMobileAds.Api
{
    using GoogleMobileAds.Common;

    /// <summary>
    /// The position at which a banner ad should be placed.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Places the ad at the top of the screen.
        /// </summary>
        Top = 0,

        /// <summary>
        /// Places the ad at the bottom of the screen.
        /// </summary>
        Bottom = 1,

        /// <summary>
        /// Places the ad at the top-left corner of the screen.
        /// </summary>
        TopLeft = 2,

        /// <summary>
        /// Places the ad at the top-right corner of the screen.
        /// </summary>
        TopRight = 3,

        /// <summary>
        /// Places the ad at the bottom-left corner of the screen.
        /// </summary>
        BottomLeft = 4,

        /// <summary>
        /// Places the ad at the bottom-right corner of the screen.
        /// </summary>
        BottomRight = 5,

        /// <summary>
        /// Places the ad at the center of the screen.
        /// </summary>
        Center = 6,
    }
}
