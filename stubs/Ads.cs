// Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api) and the Chartboost interstitial
// component ChartboostRun: no ad service is reached and no ad is shown, each call prints one line.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public enum AdPosition { Bottom }

	/// <summary>
	/// AdSize - the size of a banner.
	/// </summary>
	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize();
	}

	/// <summary>
	/// AdRequest - what a banner asks the ad service for.
	/// </summary>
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

	/// <summary>
	/// BannerView - a banner ad of one ad unit at a screen position.
	/// </summary>
	public class BannerView
	{
		private string pUnit;
		private AdPosition pPosition;

		public BannerView( string adUnitId, AdSize size, AdPosition position )
		{
			pUnit = adUnitId;
			pPosition = position;
		}

		public void LoadAd( AdRequest request )
		{
			Console.WriteLine( "ad: banner " + pUnit + " at the " + pPosition + " (stand-in, nothing shown)" );
		}
	}
}

/// <summary>
/// ChartboostRun - the Chartboost interstitial component.
/// </summary>
public class ChartboostRun : MonoBehaviour
{
	public void Init()
	{
		Console.WriteLine( "ad: chartboost init (stand-in)" );
	}

	public void ShowInterstitial()
	{
		Console.WriteLine( "ad: chartboost interstitial (stand-in, nothing shown)" );
	}
}
