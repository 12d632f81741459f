namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Gender supported while setting a custom targeting option for ad
    /// requests.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Unknown is 0, so an unassigned Gender field reads as Unknown.
        /// </summary>
        Unknown = 0,
        Male = 1,
        Female = 2
    }
}
