using GoogleMobileAds.Api;
using System;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// LoadAd returns nothing; success or failure is reported only through the two events declared
    /// here.
    /// </summary>
    internal interface IAdLoaderClient
    {
        /// <summary>
        /// Triggered when load ad fails.
        /// </summary>
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        
        /// <summary>
        /// Triggered when custom native template ad loaded.
        /// </summary>
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        /// <summary>
        /// Request that the ad loader load an ad.
        /// </summary>
        void LoadAd(AdRequest request);
    }
}
