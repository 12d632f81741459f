namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Ad position suggests to mediation Ad Network SDKs about where the
    /// BannerView is rendered on screen. Network SDKs adopt this suggestion as
    /// per their internal logic. For certain ad formats, this field is either
    /// ignored or overridden by measurements done by the Network SDKs.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Values are explicit, so the integer behind each position stays fixed if members are
        /// reordered.
        /// </summary>
        Top = 0,
        Bottom = 1,
        TopLeft = 2,
        TopRight = 3,
        BottomLeft = 4,
        BottomRight = 5,
        Center = 6
    }
}
