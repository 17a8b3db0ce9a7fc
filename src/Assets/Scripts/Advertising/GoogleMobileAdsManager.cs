/*
 * Loads an AdMob top banner and an interstitial when it starts. A static Instance lets other
 * scripts hide or show the banner and show the interstitial.
 */
using GoogleMobileAds;
using GoogleMobileAds.Api;
using UnityEngine;
public class GoogleMobileAdsManager : MonoBehaviour
{
	private BannerView bannerView;
	private InterstitialAd interstitial;
	private AdRequest requestAdmob;
	
	// Admob IDs
	public string bannerId, interId;

	public static GoogleMobileAdsManager Instance { get; private set; }
	
	// Singleton
	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		RequestInterstitial();
		RequestBanner();
	}

	private void RequestBanner()
	{
		bannerView = new BannerView(bannerId, AdSize.SmartBanner, AdPosition.Top);
		requestAdmob = new AdRequest.Builder().Build();
		bannerView.LoadAd(requestAdmob);
	}

	private void RequestInterstitial()
	{
		interstitial = new InterstitialAd(interId);
		requestAdmob = new AdRequest.Builder().Build();
		interstitial.LoadAd(requestAdmob);
	}

	public void ShowBanner()
	{
		bannerView.Show();
	}

	public void CloseBanner()
	{
		bannerView.Hide();
	}

	public void ShowInterstitial()
	{
		// Nothing happens until the interstitial has loaded. After one is shown, a new ad is
		// created and loaded so that a later call has one ready.
		if(interstitial.IsLoaded()) 
		{
			interstitial.Show();
			interstitial = new InterstitialAd(interId);
			requestAdmob = new AdRequest.Builder().Build();
			interstitial.LoadAd(requestAdmob);
		}
	}	
}
