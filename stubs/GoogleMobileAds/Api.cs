// Stand-in for the ad network's plugin (GoogleMobileAds.Api): the types the scripts call that
// src/GoogleMobileAds lacks. No ad network is reached: a loaded interstitial prints that it is
// shown, then raises OnAdClosed. Nobody clicks it, so OnAdLeavingApplication is never raised.
using System;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}

	public class AdSize
	{
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
	}

	public class CustomNativeEventArgs : EventArgs
	{
	}

	public class InterstitialAd
	{
		private readonly string adUnitId;
		private bool loaded;

		public event EventHandler<EventArgs> OnAdClosed;
		public event EventHandler<EventArgs> OnAdLeavingApplication { add { } remove { } }

		public InterstitialAd(string adUnitId)
		{
			this.adUnitId = adUnitId;
		}

		public void LoadAd(AdRequest request)
		{
			loaded = true;
		}

		public bool IsLoaded()
		{
			return loaded;
		}

		public void Show()
		{
			if (!loaded)
			{
				return;
			}
			loaded = false;
			Console.WriteLine("[ads] interstitial " + adUnitId + " shown");
			OnAdClosed?.Invoke(this, EventArgs.Empty);
		}
	}
}
