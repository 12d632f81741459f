using GoogleMobileAds.Api;
using System;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// CreateBannerView takes unit id, size and position; LoadAd then requests the ad, whose
    /// outcome arrives through OnAdLoaded or OnAdFailedToLoad.
    /// </summary>
    internal interface IBannerClient
    {
        event EventHandler<EventArgs> OnAdLoaded;

        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        event EventHandler<EventArgs> OnAdOpening;

        event EventHandler<EventArgs> OnAdClosed;

        event EventHandler<EventArgs> OnAdLeavingApplication;

        /// <summary>
        /// Creates the CS banner view.
        /// </summary>
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        /// <summary>
        /// Requests that the banner ad loads.
        /// </summary>
        void LoadAd(AdRequest request);

        /// <summary>
        /// Shows the banner ad view.
        /// </summary>
        void ShowBannerView();

        /// <summary>
        /// Hides the banner ad view.
        /// </summary>
        void HideBannerView();

        /// <summary>
        /// Destroys the banner ad view.
        /// </summary>
        void DestroyBannerView();
    }
}
