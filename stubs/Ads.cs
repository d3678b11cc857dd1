// Stand-ins for the ad services (interstitials, banners, rewarded videos): no ad network is reached. Each ad
// writes a line; a rewarded video is loaded once asked for, and one shown counts as watched.
using UnityEngine;

public static class AdManager
{
    public static void Ads() => Debug.Log("ad: interstitial shown");
}

public static class AdManagerNew
{
    public static void BackButton() => Debug.Log("ad: back-button ad shown");
    public static void DestroynativeBannerMainMenu() => Debug.Log("ad: native banner removed");
}

public class AdsManagerLandelio
{
    public static AdsManagerLandelio instance = new AdsManagerLandelio();
    public void HideBanner() => Debug.Log("ad: banner hidden");
}

public static class GMads
{
    public static int rewardValue;
}

public class RewardedVideoAdTest
{
    public static RewardedVideoAdTest instance = new RewardedVideoAdTest();
    public bool isLoaded;
    public bool isADLoaded;
    public void LoadRewardedVideo() => isLoaded = true;

    public void ShowRewardedVideo()
    {
        Debug.Log("ad: rewarded video shown");
        isADLoaded = true;
    }
}
