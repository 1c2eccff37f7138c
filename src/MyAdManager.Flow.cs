/*
 * Keeps the ad manager across scene loads, shows interstitials only at levels of numLvNoAds or
 * more, and has PostStartGame call ViewAdmob unless IsMAX.
 */
using UnityEngine;

public partial class MyAdManager
{
    public bool hasUseRevival;
    private MyAdManager.SHOW_TYPE _typeVideo;

    private void Start()
    {
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Levels below numLvNoAds are played without interstitials.
    /// </summary>
    public void CheckToShowInterstitial(int level)
    {
        if (level >= numLvNoAds)
            ShowInterstitial();
    }

    private void PostStartGame()
    {
        if (!IsMAX())
            ViewAdmob();
    }
}
