/*
 * Shows interstitial ads. Awake starts loading the first ad; PopAD shows the loaded ad, or keeps a
 * pop function that shows it as soon as it has loaded. ClearPopFunc drops that waiting pop. A
 * closed ad is destroyed and the next one is loaded at once.
 */
using UnityEngine;
using System;
using GoogleMobileAds.Api;

public class AdMobMgr : Singleton<AdMobMgr>
{
	private const string INTERSTITIAL_ID = "YOUR_ADMOB_INTERSTITIAL_ID";
	
	private InterstitialAd interstitial;
	private Action popFunc;
	
	void Awake()
	{
		RequestInterstitial();
	}
	
	public void PopAD()
	{
		if(interstitial.IsLoaded())
		{
			interstitial.Show();
		}
		else
		{
			popFunc = interstitial.Show;
		}
	}
	
	public void ClearPopFunc()
	{
		popFunc = null;
	}
	
	private void RequestInterstitial()
	{
		interstitial = new InterstitialAd(INTERSTITIAL_ID);
		interstitial.OnAdLoaded += OnAdLoaded;
		interstitial.OnAdClosed += OnAdClosed;
		interstitial.LoadAd(new AdRequest.Builder().Build());
	}
	
	private void OnAdLoaded(object sender, EventArgs args)
	{
		if(popFunc != null)
		{
			Action func = popFunc;
			popFunc = null;
			func();
		}
	}
	
	private void OnAdClosed(object sender, EventArgs args)
	{
		interstitial.Destroy();
		RequestInterstitial();
	}
}
