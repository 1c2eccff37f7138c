using UnityEngine;
using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;
using System;
using GoogleMobileAds.Common;
using UnityEngine.Purchasing;

public partial class MyAdManager : MonoBehaviour, IStoreListener, IDetailedStoreListener
{
    public event Action acVideoSkipp;
    public event Action<SHOW_TYPE> acVideoRewarded;
    public event Action acVideoClose;
    public event Action acInterClose;

    public int numLvNoAds;
    public bool testMode = false;
    public bool DisplayAdd;


    #region Prop
    [SerializeField]
    private string androidAppID;

    public string AndroidAppID {
        get {
            return androidAppID;
        }

        private set {
            androidAppID = value;
        }
    }

    [SerializeField]
    private string androidBannerAdUnitId;

    public string AndroidBannerAdUnitId {
        get {
            return androidBannerAdUnitId;
        }

        private set {
            androidBannerAdUnitId = value;
        }
    }

    [SerializeField]
    private string androidInterstitialAdUnitId;

    public string AndroidInterstitialAdUnitId {
        get {
            return androidInterstitialAdUnitId;
        }

        private set {
            androidInterstitialAdUnitId = value;
        }
    }

    [SerializeField]
    private string androidRewardedAdUnityId;

    public string AndroidRewardedAdUnityId {
        get {
            return androidRewardedAdUnityId;
        }

        private set {
            androidRewardedAdUnityId = value;
        }
    }

    //--Revival
    [SerializeField]
    private string androidRevivalRewardedAdUnityId;

    public string AndroidRevivalRewardedAdUnityId {
        get {
            return androidRevivalRewardedAdUnityId;
        }

        set {
            androidRevivalRewardedAdUnityId = value;
        }
    }

    //Catch Baloon
    [SerializeField]
    private string androidCatchBallonRewardedAdUnitId;

    public string AndroidCatchBallonRewardedAdUnitId {
        get {
            return androidCatchBallonRewardedAdUnitId;
        }

        set {
            androidCatchBallonRewardedAdUnitId = value;
        }
    }
    //X2 COIn
    [SerializeField]
    private string androidX2CoinRewardedAdUnitId;

    public string AndroidX2CoinRewardedAdUnitId {
        get {
            return androidX2CoinRewardedAdUnitId;
        }

        set {
            androidX2CoinRewardedAdUnitId = value;
        }
    }
    //Free Coin
    [SerializeField]
    private string androidFreeCOinRewardedAdUnitId;
    public string AndroidFreeCOinRewardedAdUnitId {
        get {
            return androidFreeCOinRewardedAdUnitId;
        }

        set {
            androidFreeCOinRewardedAdUnitId = value;
        }
    }

    [SerializeField]
    private string admobAppID;

    public string AdmobAppID {
        get {
            return admobAppID;
        }

        private set {
            admobAppID = value;
        }
    }

    [SerializeField]
    private string admobBannerAdUnitId;

    public string AdmobBannerAdUnitId {
        get {
            return admobBannerAdUnitId;
        }

        private set {
            admobBannerAdUnitId = value;
        }
    }

    [SerializeField]
    private string admobInterstitialAdUnitId;

    public string AdmobInterstitialAdUnitId {
        get {
            return admobInterstitialAdUnitId;
        }

        private set {
            admobInterstitialAdUnitId = value;
        }
    }

    [SerializeField]
    private string admobRewardedAdUnityId;

    public string AdmobRewardedAdUnityId {
        get {
            return admobRewardedAdUnityId;
        }

        private set {
            admobRewardedAdUnityId = value;
        }
    }
    //--Revival
    [SerializeField]
    private string admobRevivalRewardedAdUnityId;

    public string AdmobRevivalRewardedAdUnityId {
        get {
            return admobRevivalRewardedAdUnityId;
        }

        set {
            admobRevivalRewardedAdUnityId = value;
        }
    }

    //--------CATCH BALLON---------
    [SerializeField]
    private string admobCatchBallonRewardedAdUnitId;

    public string AdmobCatchBallonRewardedAdUnitId {
        get {
            return admobCatchBallonRewardedAdUnitId;
        }

        set {
            admobCatchBallonRewardedAdUnitId = value;
        }
    }

    //X2 COIN
    [SerializeField]
    private string admobx2CoinRewardedAdUnitId;

    public string Admobx2CoinRewardedAdUnitId {
        get {
            return admobx2CoinRewardedAdUnitId;
        }

        set {
            admobx2CoinRewardedAdUnitId = value;
        }
    }


    //Filf COIN
    [SerializeField]
    private string admobFreeCOinRewardedAdUnitId;

    public string AdmobFreeCOinRewardedAdUnitId {
        get {
            return admobFreeCOinRewardedAdUnitId;
        }

        set {
            admobFreeCOinRewardedAdUnitId = value;
        }
    }

    [SerializeField]
    private string admobNativeAdUnityId;

    public string AdmobNativeAdUnityId {
        get {
            return admobNativeAdUnityId;
        }

        private set {
            admobNativeAdUnityId = value;
        }
    }

    #endregion

    private static MyAdManager instance;

    public static MyAdManager Instance
    {
        get
        {
            return instance;
        }
    }

    private bool IsMAX()
    {
        if(testMode)
            return false;
        return PlayerPrefs.GetInt(ConstantName.KEY_USE_MAX, 1) == 1 ? true : false;
    }
    public enum SHOW_TYPE
    {
        NONE,
        DISPLAY_VIDEO,
        REVIVE,
        CATCH_BALOON,
        X2_COIN,
        FREE_COIN
    }

  private void OnEnable()
  {
    AdCtrl.OnStartGame += PostStartGame;
  }

  private void OnDisable()
  {
    AdCtrl.OnStartGame -= PostStartGame;
  }

  private void Awake()
    {
        hasUseRevival = false;
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }

		#if UNITY_EDITOR
		return;
		#endif

        if (IsMAX())
        {

			MaxAdCtrl.Init ();

			MaxAdCtrl.OnInterstitialVideoClose += AcInterVideoClose;
			MaxAdCtrl.OnRewardedClose += AcRewardedClose;
			MaxAdCtrl.OnRewardedVideoCompleted += AcRewardedCompleted;
			MaxAdCtrl.OnRewardedVideoLoaded += AcRewardedLoaded;
        }
        else
        {
            AdmobManager.Instance.acBannerAdFailedToLoad += AcBannerAdFailedToLoad;
            AdmobManager.Instance.acInterstitialAdClosed += AcInterstitialAdClosed;

            AdmobManager.Instance.acRewardedVideoAdClosed += AcRewardedVideoAdClosed;
            AdmobManager.Instance.acRewardedVideoAdRewarded += AcRewardedVideoAdRewarded;
            AdmobManager.Instance.acRewardedVideoAdSkipped += AcRewardedVideoAdSkipped;
        }
        
    }

    private void ViewAdmob()
    {
		#if UNITY_EDITOR
		return;
		#endif

        AdmobManager.Instance.Init();

        AdmobManager.Instance.LoadBannerAd();
        AdmobManager.Instance.LoadInterstitialAd();
        AdmobManager.Instance.LoadRewardedVideoAd();

    }

    #region UNITY
    private float _timeToShowBanner = 0;
    private void Update()
    {
        if(_timeToShowBanner > 0)
        {
            _timeToShowBanner -= Time.deltaTime;
            if (_timeToShowBanner <= 0)
            {
                ShowBanner();
            }
        }

#if !UNITY_IOS
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            
            Application.Quit();
        }
#endif
    }


    #endregion

    public bool HavePass() {
		if (IsMAX()) {
			return false;
		} else
			return AdmobManager.Instance.HavePass ();
    }

	public bool haveBanner() {
		if (IsMAX()) {
			return false;
		} else
			return AdmobManager.Instance.haveBanner ();
	}

    public void ShowBanner()
    {
        if (HavePass())
            return;

        _isViewed = true;

        if (IsMAX())
        {
			MaxAdCtrl.ShowBanner ();
        }
        else
        {
            AdmobManager.Instance.ShowBannerAd();
        }
    }

    public void LoadInterstitial()
    {
		#if UNITY_EDITOR
		return;
		#endif
		if (!IsMAX())
        {
            AdmobManager.Instance.LoadInterstitialAd();
        }
    }

    public void ShowInterstitial()
    {
        
        _isViewed = true;
        if (HavePass())
        {
            AcInterstitialAdClosed();
            return;
        }
        if (IsMAX())
        {
			MaxAdCtrl.ShowInterstitial ();
        }
        else
        {
            AdmobManager.Instance.ShowInterstitialAd();
        }
    }


    public void LoadRewarded()
    {
		#if UNITY_EDITOR
		return;
		#endif

		if (!IsMAX())
        {
            AdmobManager.Instance.LoadRewardedVideoAd();
        }
    }

    public void ShowRewarded(MyAdManager.SHOW_TYPE type)
    {
        
        _typeVideo = type;
        if (HavePass())
        {
            AcRewardedVideoAdRewarded();
            return;
        }

        if (testMode)
        {
            AcRewardedVideoAdRewarded();
            return;
        }

        if (IsMAX())
        {
			MaxAdCtrl.ShowRewardedVideo (type);
        }
        else
        {
            if (_typeVideo == MyAdManager.SHOW_TYPE.DISPLAY_VIDEO)
                AdmobManager.Instance.ShowRewardedVideoAd();
            else if (_typeVideo == MyAdManager.SHOW_TYPE.REVIVE)
                AdmobManager.Instance.ShowRevivalRewardedVideoAd();
            else if (_typeVideo == MyAdManager.SHOW_TYPE.CATCH_BALOON)
                AdmobManager.Instance.ShowCatchBallonRewardedVideoAd();
            else if (_typeVideo == MyAdManager.SHOW_TYPE.X2_COIN)
                AdmobManager.Instance.ShowX2CoinRewardedVideoAd();
            else if (_typeVideo == MyAdManager.SHOW_TYPE.FREE_COIN)
                AdmobManager.Instance.ShowFreeCoinRewardedVideoAd();
        }
    }


    public void ShowRevival()
    {
        _typeVideo = MyAdManager.SHOW_TYPE.REVIVE;

        if (IsMAX())
        {
            MaxAdCtrl.ShowRevivalAd();
        }
        else
        {
            if(AdmobManager.Instance.HasRevivalRewarded)
            {
                AdmobManager.Instance.ShowRevivalRewardedVideoAd();
            }
        }
    }

    public bool HasReviveRewardedVideo() {
        if (IsMAX())
            return MaxAdCtrl.HasRevivalVideoAvailable();
        else
            return AdmobManager.Instance.HasRevivalRewarded;
    }

    #region BannerAd callback

    private void AcBannerAdFailedToLoad()
    {
        ShowInterstitial();
    }
    #endregion

    #region InterstitialAd callback

    private bool _isViewed = false;
    private void AcInterstitialAdClosed()
    {
        GameUtils.AddTotalCountInterToday();
        GameUtils.SetTimeLastInterstitial();
        LoadInterstitial();
        if(acInterClose!=null)
        acInterClose();
    }
    private void AcInterVideoClose() {

        Debug.LogError("::::::::::: AC INTER VIDEO CLOSE!!!!!");
        AcInterstitialAdClosed();
    }

    private void AcRewardedClose() {
		Debug.LogError("::::::::::: AC Rewarded CLOSE!!!!!");
		if (acVideoClose != null)
			acVideoClose();
	}
    #endregion
    #region RewardedVideoAd callback

    private void AcRewardedVideoAdRewarded()
    {

        if (acVideoRewarded != null)
            acVideoRewarded(_typeVideo);

    }

    private void AcRewardedCompleted(MyAdManager.SHOW_TYPE _type) {
		if (acVideoRewarded != null)
			acVideoRewarded(_type);
	}

    private void AcRewardedVideoAdSkipped()
    {
        if (acVideoSkipp != null)
            acVideoSkipp();
        LoadRewarded();
    }

    private void AcRewardedVideoAdClosed()
    {
        if (acVideoClose != null)
            acVideoClose();
        LoadRewarded();
    }

    private void AcRewardedLoaded()
    {
        LoadRewarded();
    }
#endregion
}
