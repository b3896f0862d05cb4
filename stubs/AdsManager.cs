// Stand-in for the game's ad manager, a front for several ad networks. No ad network is reached: each call
// prints one line naming the ad it stands for. Nothing here sets the "removeads" preference.
using UnityEngine;

public class AdsManager
{
    public static readonly AdsManager Instance = new AdsManager();

    public void ShowBannerAtTop() => Debug.Log("ad: banner at top");
    public void HideBanner() => Debug.Log("ad: banner hidden");
    public void ShowInterstitial() => Debug.Log("ad: interstitial");
    public void ShowUnityAdd() => Debug.Log("ad: video");
    public void CompleteAd_Unity_Admob_Applovin_StartAppIntertitial() => Debug.Log("ad: level complete interstitial");
    public void FailAd_Heyzapp_Admob_Unity_Applovin_Startapp() => Debug.Log("ad: level fail interstitial");
    public void PauseAd_Unity_Heyzapp_admob_applovin_Startapp() => Debug.Log("ad: pause interstitial");
}
