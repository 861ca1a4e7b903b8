// Stand-in for the AdMob plug-in (ad service, not rebuilt): a banner is shown or hidden, printed on
// a change only; an interstitial is printed and its arrival raised at once.
using System;
using UnityEngine;

public class AdmobAd
{
	public enum BannerAdType
	{
		Universal_Banner_320x50
	}

	public enum AdLayout
	{
		Top_Centered
	}

	internal static AdmobAd instance;

	public bool BannerShown { get; private set; }

	public static AdmobAd Instance ()
	{
		if (instance == null)
			instance = new AdmobAd ();
		return instance;
	}

	public void LoadBannerAd (BannerAdType type, AdLayout layout)
	{
		if (!BannerShown)
			Host.Print ("[ad] banner shown");
		BannerShown = true;
	}

	public void DestroyBannerAd ()
	{
		if (BannerShown)
			Host.Print ("[ad] banner hidden");
		BannerShown = false;
	}

	public void LoadInterstitialAd ()
	{
		Host.Print ("[ad] interstitial");
		if (AdmobAdAgent.OnReceiveAdInterstitial != null)
			AdmobAdAgent.OnReceiveAdInterstitial ();
	}
}

public class AdmobAdAgent
{
	public static Action OnReceiveAdInterstitial;
}
