namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Native ad type. Currently, this is used only for native express ad formats.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// Sole member with value 0, so the default value is CustomTemplate.
        /// </summary>
        CustomTemplate = 0
    }
}
