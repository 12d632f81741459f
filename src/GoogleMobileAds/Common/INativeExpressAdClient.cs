using GoogleMobileAds.Api;
using System;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Same five events and create, load, show, hide, destroy calls as IBannerClient, for native
    /// express ad views.
    /// </summary>
    internal interface INativeExpressAdClient
    {
        /// <summary>
        /// LoadAd returns nothing; its outcome is reported through OnAdLoaded or OnAdFailedToLoad.
        /// </summary>
        event EventHandler<EventArgs> OnAdLoaded;

        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        event EventHandler<EventArgs> OnAdOpening;

        event EventHandler<EventArgs> OnAdClosed;

        event EventHandler<EventArgs> OnAdLeavingApplication;

        /// <summary>
        /// Creates the native express ad view.
        /// </summary>
        void CreateNativeExpressAdView(string adUnitId, AdSize adSize, AdPosition position);

        /// <summary>
        /// Requests the native express ad.
        /// </summary>
        void LoadAd(AdRequest request);

        /// <summary>
        /// Shows the native express ad view.
        /// </summary>
        void ShowNativeExpressAdView();

        /// <summary>
        /// Hides the native express ad view.
        /// </summary>
        void HideNativeExpressAdView();

        /// <summary>
        /// Destroys the native express ad view.
        /// </summary>
        void DestroyNativeExpressAdView();
    }
}
