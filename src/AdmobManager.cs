/*
 * Holds the app and ad unit identifiers that are entered in the Inspector, in two parallel sets,
 * each behind a property. It also holds the Action callbacks that the ad flow raises. When
 * MyAdManager's IsMAX check is false, its Awake attaches handlers to five of these callbacks
 * through AdmobManager.Instance: banner load failure, interstitial closed, and rewarded closed,
 * rewarded and skipped. Identifier properties with a private setter can only be changed from
 * inside this class. The four rewarded identifiers per set have public setters, so other classes
 * can reassign them.
 */
using GoogleMobileAds.Api;
using System;
using UnityEngine;
using UnityEngine.Advertisements;


public partial class AdmobManager : MonoBehaviour
{
    #region Prop

    /// <summary>
    /// Serialized so the value comes from the Inspector; the property below exposes it read-only to
    /// other classes because its setter is private.
    /// </summary>
    [SerializeField]
    private string androidAppID;

    public string AndroidAppID
    {
        get
        {
            return androidAppID;
        }

        private set
        {
            androidAppID = value;
        }
    }


    /// <summary>
    /// The banner, interstitial and generic rewarded IDs in this set follow the same pattern:
    /// Inspector value, public getter, private setter.
    /// </summary>
    [SerializeField]
    private string androidBannerAdUnitId;

    public string AndroidBannerAdUnitId
    {
        get
        {
            return androidBannerAdUnitId;
        }

        private set
        {
            androidBannerAdUnitId = value;
        }
    }


    [SerializeField]
    private string androidInterstitialAdUnitId;

    public string AndroidInterstitialAdUnitId
    {
        get
        {
            return androidInterstitialAdUnitId;
        }

        private set
        {
            androidInterstitialAdUnitId = value;
        }
    }


    [SerializeField]
    private string androidRewardedAdUnityId;

    public string AndroidRewardedAdUnityId
    {
        get
        {
            return androidRewardedAdUnityId;
        }

        private set
        {
            androidRewardedAdUnityId = value;
        }
    }

    /// <summary>
    /// From here the revival, catch balloon, x2 coin and free coin rewarded IDs have public
    /// setters, so any class holding a reference can replace them at run time.
    /// </summary>
    [SerializeField]
    private string androidRevivalRewardedAdUnityId;

    public string AndroidRevivalRewardedAdUnityId
    {
        get
        {
            return androidRevivalRewardedAdUnityId;
        }

        set
        {
            androidRevivalRewardedAdUnityId = value;
        }
    }

    //Catch Baloon
    [SerializeField]
    private string androidCatchBallonRewardedAdUnitId;

    public string AndroidCatchBallonRewardedAdUnitId
    {
        get
        {
            return androidCatchBallonRewardedAdUnitId;
        }

        set
        {
            androidCatchBallonRewardedAdUnitId = value;
        }
    }
    //X2 COIn
    [SerializeField]
    private string androidX2CoinRewardedAdUnitId;

    public string AndroidX2CoinRewardedAdUnitId
    {
        get
        {
            return androidX2CoinRewardedAdUnitId;
        }

        set
        {
            androidX2CoinRewardedAdUnitId = value;
        }
    }
    //Free Coin
    [SerializeField]
    private string androidFreeCOinRewardedAdUnitId;

    public string AndroidFreeCOinRewardedAdUnitId
    {
        get
        {
            return androidFreeCOinRewardedAdUnitId;
        }

        set
        {
            androidFreeCOinRewardedAdUnitId = value;
        }
    }


    /// <summary>
    /// The second set mirrors the first field for field, with the same private or public setters.
    /// It adds one native ad unit ID that the first set lacks.
    /// </summary>
    [SerializeField]
    private string admobAppID;

    public string AdmobAppID
    {
        get
        {
            return admobAppID;
        }

        private set
        {
            admobAppID = value;
        }
    }


    [SerializeField]
    private string admobBannerAdUnitId;

    public string AdmobBannerAdUnitId
    {
        get
        {
            return admobBannerAdUnitId;
        }

        private set
        {
            admobBannerAdUnitId = value;
        }
    }


    [SerializeField]
    private string admobInterstitialAdUnitId;

    public string AdmobInterstitialAdUnitId
    {
        get
        {
            return admobInterstitialAdUnitId;
        }

        private set
        {
            admobInterstitialAdUnitId = value;
        }
    }


    [SerializeField]
    private string admobRewardedAdUnityId;

    public string AdmobRewardedAdUnityId
    {
        get
        {
            return admobRewardedAdUnityId;
        }

        private set
        {
            admobRewardedAdUnityId = value;
        }
    }

    /// <summary>
    /// As in the first set, this and the next three rewarded IDs are publicly settable; the app,
    /// banner, interstitial and generic rewarded IDs are not.
    /// </summary>
    [SerializeField]
    private string admobRevivalRewardedAdUnityId;

    public string AdmobRevivalRewardedAdUnityId
    {
        get
        {
            return admobRevivalRewardedAdUnityId;
        }

        set
        {
            admobRevivalRewardedAdUnityId = value;
        }
    }

    //--------CATCH BALLON---------
    [SerializeField]
    private string admobCatchBallonRewardedAdUnitId;

    public string AdmobCatchBallonRewardedAdUnitId
    {
        get
        {
            return admobCatchBallonRewardedAdUnitId;
        }

        set
        {
            admobCatchBallonRewardedAdUnitId = value;
        }
    }

    //X2 COIN
    [SerializeField]
    private string admobx2CoinRewardedAdUnitId;

    public string Admobx2CoinRewardedAdUnitId
    {
        get
        {
            return admobx2CoinRewardedAdUnitId;
        }

        set
        {
            admobx2CoinRewardedAdUnitId = value;
        }
    }


    //Filf COIN
    [SerializeField]
    private string admobFreeCOinRewardedAdUnitId;

    public string AdmobFreeCOinRewardedAdUnitId
    {
        get
        {
            return admobFreeCOinRewardedAdUnitId;
        }

        set
        {
            admobFreeCOinRewardedAdUnitId = value;
        }
    }


    /// <summary>
    /// The only native-ad identifier; like the app and banner IDs, only this class can change it
    /// after the Inspector sets it.
    /// </summary>
    [SerializeField]
    private string admobNativeAdUnityId;

    public string AdmobNativeAdUnityId
    {
        get
        {
            return admobNativeAdUnityId;
        }

        private set
        {
            admobNativeAdUnityId = value;
        }
    }

    #endregion

    #region Var

    private float intervalRequestBanner;
    private float intervalRequestInterstitial;
    private float intervalRequestRewardAdMob;
    private float intervalRequestRewardAdUnity;
    private float intervalShowInterstitial;

    #endregion

    #region Delegate/Events

    /// <summary>
    /// These are public Action fields, not events, so outside code can add handlers with +=,
    /// replace them with =, or invoke them directly. Each stays null until something subscribes, so
    /// every caller must check for null before invoking.
    /// </summary>
    public Action acBannerAdFailedToLoad;
    public Action acInterstitialAdClosed;
    public Action acRewardedVideoAdClosed;
    public Action acRewardedVideoAdSkipped;
    public Action acRewardedVideoAdRewarded;
    /// <summary>
    /// The only callback that passes an argument, a bool handed to every subscribed handler.
    /// </summary>
    public Action<bool> acNativeAdClosed;
    /// <summary>
    /// Public and initialised to false, so any class may set or clear it.
    /// </summary>
    public bool _isViewed = false;

    #endregion
}
