namespace GoogleMobileAds.Api
{
    /**
     * Simple enum used for positioning banners
     */
    public enum AdPosition
    {
        /// <summary>
        /// Top and Bottom name only an edge, while the other four name a corner.
        /// </summary>
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
    }
}
