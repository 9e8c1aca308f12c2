// Stand-in for the interstitial ad SDK (GoogleMobileAds.Api): an ad loads at once, and showing it
// prints a line and closes it again.
using System;
using UnityEngine;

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

	public class InterstitialAd
	{
		readonly string mAdUnitId;
		bool mLoaded;

		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<EventArgs> OnAdClosed;

		public InterstitialAd(string adUnitId)
		{
			mAdUnitId = adUnitId;
		}

		public void LoadAd(AdRequest request)
		{
			mLoaded = true;
			if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty);
		}

		public bool IsLoaded()
		{
			return mLoaded;
		}

		// Like the SDK, an ad that is not loaded is not shown.
		public void Show()
		{
			if (!mLoaded) return;
			Debug.Log("[Ad] interstitial shown: " + mAdUnitId);
			mLoaded = false;
			if (OnAdClosed != null) OnAdClosed(this, EventArgs.Empty);
		}

		// The ad is gone: nothing is loaded and no one is told any more.
		public void Destroy()
		{
			mLoaded = false;
			OnAdLoaded = null;
			OnAdClosed = null;
		}
	}
}
