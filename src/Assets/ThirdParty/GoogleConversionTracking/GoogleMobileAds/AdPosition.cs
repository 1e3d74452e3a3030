namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Position on the screen where banners can be displayed.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Each position has a fixed number from 0 to 5.
        /// </summary>
        Top = 0,

        Bottom = 1,

        TopLeft = 2,

        TopRight = 3,

        BottomLeft = 4,

        BottomRight = 5
    }
}
