// Stand-in for Android Native's AndroidAdMobController: logs each call; a rewarded video loads, then closes when shown.
using System;
using UnityEngine;

public class AndroidAdMobController
{
    static AndroidAdMobController instance;
    public static AndroidAdMobController Instance => instance ??= new AndroidAdMobController();
    static AndroidAdMobController() => Host.HostReset += () => instance = null;

    public event Action OnRewardedVideoLoaded;
    public event Action OnRewardedVideoAdClosed;
    bool rewardedLoaded;

    static void Log(string message) => Debug.Log("AdMob: " + message);

    public void Init(string adUnitId) => Log("Init " + adUnitId);
    public void SetInterstisialsUnitID(string adUnitId) => Log("SetInterstisialsUnitID " + adUnitId);
    public void SetRewardedVideoAdUnitID(string adUnitId) => Log("SetRewardedVideoAdUnitID " + adUnitId);
    /// <summary>
    /// The plugin requests and displays an AdMob interstitial, but these two only log: no ad
    /// appears and no event fires.
    /// </summary>
    public void LoadInterstitialAd() => Log("LoadInterstitialAd");
    public void ShowInterstitialAd() => Log("ShowInterstitialAd");

    public void LoadRewardedVideo()
    {
        Log("LoadRewardedVideo");
        AndroidCallbacks.Later(() => { rewardedLoaded = true; OnRewardedVideoLoaded?.Invoke(); });
    }

    public void ShowRewardedVideo()
    {
        Log("ShowRewardedVideo");
        if (!rewardedLoaded) { Log("no rewarded video is loaded"); return; }
        rewardedLoaded = false;
        AndroidCallbacks.Later(() => OnRewardedVideoAdClosed?.Invoke());
    }
}
