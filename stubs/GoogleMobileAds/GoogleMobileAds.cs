// Stand-in for the Google Mobile Ads plug-in, not Google's code: no network; a request loads the ad at once,
// and loading, showing or hiding an ad prints a line that names the ad's id.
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
		public static readonly AdSize SmartBanner = new AdSize();
	}

	public enum AdPosition
	{
		Top
	}

	public class BannerView
	{
		private string id;

		/// <summary>
		/// Size and position are ignored here, unlike the plug-in's banner.
		/// </summary>
		public BannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			id = adUnitId;
		}

		public void LoadAd(AdRequest request)
		{
			Console.WriteLine("Banner " + id + " loaded");
		}

		public void Show()
		{
			Console.WriteLine("Banner " + id + " shown");
		}

		public void Hide()
		{
			Console.WriteLine("Banner " + id + " hidden");
		}
	}

	public class InterstitialAd
	{
		private string id;
		private bool loaded;

		public InterstitialAd(string adUnitId)
		{
			id = adUnitId;
		}

		public void LoadAd(AdRequest request)
		{
			loaded = true;
			Console.WriteLine("Interstitial " + id + " loaded");
		}

		public bool IsLoaded()
		{
			return loaded;
		}

		public void Show()
		{
			loaded = false;
			Console.WriteLine("Interstitial " + id + " shown");
		}
	}
}
