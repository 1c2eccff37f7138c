/*
 * Drives the MAX ad path through static methods that all work on the last MaxAdCtrl to wake. Init
 * loads a banner, an interstitial, a general rewarded ad and a revival ad, and each interstitial
 * or rewarded ad starts loading its successor when it closes. Rewards are reported with the
 * SHOW_TYPE passed to the show call, while closes and loads go out through the other static
 * events.
 */
using System;
using GoogleMobileAds.Api;
using UnityEngine;

/// <summary>
/// The MAX path: a static API over the one MaxAdCtrl in the scene and its android* ad unit ids.
/// </summary>
public partial class MaxAdCtrl
{
	public static event Action OnInterstitialVideoClose;
	public static event Action OnRewardedClose;
	public static event Action<MyAdManager.SHOW_TYPE> OnRewardedVideoCompleted;
	public static event Action OnRewardedVideoLoaded;

	private static MaxAdCtrl instance;
	private BannerView bannerView;
	private InterstitialAd interstitialAd;
	private RewardedAd rewardedAd;
	private RewardedAd revivalAd;

	private void Awake ()
	{
		instance = this;
	}

	public static void Init ()
	{
		// Needs Awake to have run first; with no instance, every static method here throws on the
		// null reference.
		MobileAds.Initialize (() => Debug.Log ("MAX >> initialized " + instance.androidAppID));
		instance.bannerView = new BannerView (instance.androidBannerAdUnitId);
		instance.bannerView.LoadAd (new AdRequest ());
		instance.LoadInterstitial ();
		instance.LoadRewarded ();
		instance.LoadRevival ();
	}

	public static void ShowBanner ()
	{
		// The banner exists only after Init.
		instance.bannerView.Show ();
	}

	public static void ShowInterstitial ()
	{
		if (instance.interstitialAd != null && instance.interstitialAd.CanShowAd ())
			instance.interstitialAd.Show ();
	}

	public static void ShowRewardedVideo (MyAdManager.SHOW_TYPE type)
	{
		ShowRewarded (instance.rewardedAd, type);
	}

	public static void ShowRevivalAd ()
	{
		ShowRewarded (instance.revivalAd, MyAdManager.SHOW_TYPE.REVIVE);
	}

	public static bool HasRevivalVideoAvailable ()
	{
		return instance.revivalAd != null && instance.revivalAd.CanShowAd ();
	}

	private static void ShowRewarded (RewardedAd ad, MyAdManager.SHOW_TYPE type)
	{
		if (ad == null || !ad.CanShowAd ())
			return;
		// Only a reward raises OnRewardedVideoCompleted; an ad closed early raises just
		// OnRewardedClose, from the handler added when it loaded.
		ad.Show (() => {
			if (OnRewardedVideoCompleted != null)
				OnRewardedVideoCompleted (type);
		});
	}

	private void LoadInterstitial ()
	{
		InterstitialAd.Load (androidInterstitialAdUnitId, new AdRequest (), (ad, error) => {
			interstitialAd = ad;
			if (ad != null)
				ad.OnAdFullScreenContentClosed += () => {
					// The next interstitial starts loading before listeners hear of the close.
					LoadInterstitial ();
					if (OnInterstitialVideoClose != null)
						OnInterstitialVideoClose ();
				};
		});
	}

	private void LoadRewarded ()
	{
		RewardedAd.Load (androidRewardedAdUnityId, new AdRequest (), (ad, error) => rewardedAd = OnRewardedLoaded (ad, LoadRewarded));
	}

	private void LoadRevival ()
	{
		RewardedAd.Load (androidRevivalRewardedAdUnityId, new AdRequest (), (ad, error) => revivalAd = OnRewardedLoaded (ad, LoadRevival));
	}

	/// <summary>
	/// A rewarded ad loads its successor when it closes.
	/// </summary>
	private static RewardedAd OnRewardedLoaded (RewardedAd ad, Action reload)
	{
		// A failed load stores null and attaches no close handler, so that slot stays empty until
		// Init runs again.
		if (ad == null)
			return null;
		ad.OnAdFullScreenContentClosed += () => {
			reload ();
			if (OnRewardedClose != null)
				OnRewardedClose ();
		};
		if (OnRewardedVideoLoaded != null)
			OnRewardedVideoLoaded ();
		return ad;
	}
}
