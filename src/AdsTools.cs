/*
 * Shows full-screen interstitial ads and tells a listener when a tap on an ad takes the user out
 * of the app. When ads are disabled, the constructor creates no ad object and every method returns
 * at once. Otherwise one ad loads up front, shows on request if it is ready, and reloads after
 * each close using the same request.
 */
using GoogleMobileAds.Api;

public class AdsTools
{
	private static string adUnitId = "YOUR_AD_UNIT_ID";
	private bool configAdsEnabled;
	private InterstitialAd interstitial;
	private AdRequest request;
	private AdClickListener adClickListener;
	
	public AdsTools(bool adsEnabled, AdClickListener listener)
	{
		configAdsEnabled = adsEnabled;
		adClickListener = listener;		
		if (!configAdsEnabled)
		{
			return;
		}			
		interstitial = new InterstitialAd(adUnitId);
		request = new AdRequest.Builder()
			.Build();
		interstitial.OnAdClosed += OnAdClosed;
		interstitial.OnAdLeavingApplication += OnAdLeavingApplication;
		interstitial.LoadAd(request);
	}
	
	public void DisplayAd()
	{
		if (!configAdsEnabled)
		{
			return;
		}		
		if (interstitial.IsLoaded())
		{
			interstitial.Show();
		}
		else
		{
			// When the ad is not ready, nothing is shown on this call; the call only starts
			// another load.
			interstitial.LoadAd(request);
		}				
	}
	
	public void OnAdClosed (object sender, System.EventArgs args)
	{
		if (!configAdsEnabled)
		{
			return;
		}
		interstitial.LoadAd(request);
	}
	
	public void OnAdLeavingApplication (object sender, System.EventArgs args)
	{
		if (!configAdsEnabled)
		{
			return;
		}
		if (adClickListener != null)
		{
			adClickListener.OnAdClicked();
		}
	}

	public interface AdClickListener
	{
		void OnAdClicked();
	}
}
