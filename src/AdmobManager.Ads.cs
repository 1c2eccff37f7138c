/*
 * Wraps Google Mobile Ads for one banner, one interstitial and five rewarded ad units, each
 * rewarded ad kept by its own unit id. Awake publishes the component as Instance and Init starts
 * the SDK. A Show call does nothing until its Load has produced an ad that can show, except the
 * banner, which ShowBannerAd loads on demand. Results leave through the ac* actions: banner load
 * failure, interstitial closed, and rewarded, closed or skipped for rewarded ads.
 */
using GoogleMobileAds.Api;
using System.Collections.Generic;
using UnityEngine;

public partial class AdmobManager
{
    public static AdmobManager Instance { get; private set; }

    private BannerView bannerView;
    private InterstitialAd interstitialAd;
    /// <summary>
    /// The loaded rewarded ads, by ad unit id; each id serves one reward kind.
    /// </summary>
    private readonly Dictionary<string, RewardedAd> rewardedAds = new Dictionary<string, RewardedAd>();

    private void Awake()
    {
        Instance = this;
    }

    public void Init()
    {
        MobileAds.Initialize(() => Debug.Log("ADMOB >> initialized " + admobAppID));
    }

    public void LoadBannerAd()
    {
        // A new BannerView replaces any earlier one, and its failure handler forwards only when
        // something is subscribed to acBannerAdFailedToLoad.
        bannerView = new BannerView(admobBannerAdUnitId);
        bannerView.OnBannerAdLoadFailed += () =>
        {
            if (acBannerAdFailedToLoad != null)
                acBannerAdFailedToLoad();
        };
        bannerView.LoadAd(new AdRequest());
    }

    public void ShowBannerAd()
    {
        if (bannerView == null)
            LoadBannerAd();
        bannerView.Show();
    }

    public bool haveBanner()
    {
        // IsLoaded is checked as well, so a banner that is still loading counts as none.
        return bannerView != null && bannerView.IsLoaded;
    }

    public void LoadInterstitialAd()
    {
        InterstitialAd.Load(admobInterstitialAdUnitId, new AdRequest(), (ad, error) =>
        {
            // A failed load stores null, which ShowInterstitialAd then skips.
            interstitialAd = ad;
            if (ad != null)
                ad.OnAdFullScreenContentClosed += () =>
                {
                    if (acInterstitialAdClosed != null)
                        acInterstitialAdClosed();
                };
        });
    }

    public void ShowInterstitialAd()
    {
        if (interstitialAd != null && interstitialAd.CanShowAd())
            interstitialAd.Show();
    }

    public void LoadRewardedVideoAd()
    {
        // Each callback stores under its own unitId, since the foreach variable is fresh per
        // iteration; a failed load stores null, which IsRewardedLoaded treats as not loaded.
        foreach (string unitId in new[] { admobRewardedAdUnityId, admobRevivalRewardedAdUnityId, admobCatchBallonRewardedAdUnitId, admobx2CoinRewardedAdUnitId, admobFreeCOinRewardedAdUnitId })
            RewardedAd.Load(unitId, new AdRequest(), (ad, error) => rewardedAds[unitId] = ad);
    }

    public void ShowRewardedVideoAd()
    {
        ShowRewarded(admobRewardedAdUnityId);
    }

    public void ShowRevivalRewardedVideoAd()
    {
        ShowRewarded(admobRevivalRewardedAdUnityId);
    }

    public void ShowCatchBallonRewardedVideoAd()
    {
        ShowRewarded(admobCatchBallonRewardedAdUnitId);
    }

    public void ShowX2CoinRewardedVideoAd()
    {
        ShowRewarded(admobx2CoinRewardedAdUnitId);
    }

    public void ShowFreeCoinRewardedVideoAd()
    {
        ShowRewarded(admobFreeCOinRewardedAdUnitId);
    }

    public bool HasRevivalRewarded
    {
        get
        {
            return IsRewardedLoaded(admobRevivalRewardedAdUnityId);
        }
    }

    /// <summary>
    /// The no-ads pass, saved when bought; nothing in the game sets it.
    /// </summary>
    public bool HavePass()
    {
        return PlayerPrefs.GetInt(ConstantName.KEY_HAVE_PASS, 0) == 1;
    }

    private bool IsRewardedLoaded(string unitId)
    {
        RewardedAd ad;
        // An id never loaded, a null from a failed load and an ad that can no longer show all
        // count as not loaded.
        return rewardedAds.TryGetValue(unitId, out ad) && ad != null && ad.CanShowAd();
    }

    /// <summary>
    /// Raises rewarded then closed for an ad watched to the end, skipped for one closed early.
    /// </summary>
    private void ShowRewarded(string unitId)
    {
        if (!IsRewardedLoaded(unitId))
            return;
        RewardedAd ad = rewardedAds[unitId];
        bool rewarded = false;
        // The flag is local to this call and set only by the reward callback, so the close handler
        // sees whether this showing earned its reward.
        ad.OnAdFullScreenContentClosed += () =>
        {
            if (rewarded)
            {
                if (acRewardedVideoAdClosed != null)
                    acRewardedVideoAdClosed();
            }
            else if (acRewardedVideoAdSkipped != null)
                acRewardedVideoAdSkipped();
        };
        ad.Show(() =>
        {
            rewarded = true;
            if (acRewardedVideoAdRewarded != null)
                acRewardedVideoAdRewarded();
        });
    }
}
