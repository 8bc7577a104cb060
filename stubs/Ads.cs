// Stand-in for the ad SDK's scene components: an interstitial and a rewarded ad. Each is the
// static Instance while enabled; showing one logs that an ad ran and calls back at once.
using System;
using UnityEngine;

public class AdInterstitial : MonoBehaviour
{
    public static AdInterstitial Instance { get; private set; }

    void OnEnable() { Instance = this; }
    void OnDisable() { if (Instance == this) Instance = null; }

    public void Show(Action onClosed)
    {
        Debug.Log("Ad: interstitial " + name + " ran");
        onClosed?.Invoke();
    }
}

public class AdReward : MonoBehaviour
{
    public static AdReward Instance { get; private set; }

    void OnEnable() { Instance = this; }
    void OnDisable() { if (Instance == this) Instance = null; }

    public void RewardStart(Action onRewarded)
    {
        Debug.Log("Ad: rewarded ad " + name + " ran");
        onRewarded?.Invoke();
    }
}
