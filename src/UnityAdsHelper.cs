using UnityEngine;

public static class UnityAdsHelper
{
    /// <summary>
    /// Asks for a rewarded video; only a watched one unlocks the pet that
    /// Constants.selectedIDforVideoAd names when the answer comes.
    /// </summary>
    public static void ShowAd(string zone)
    {
        SingletonForScripts<AdsManager>.Instance.ShowRewardedVideo(zone, watched =>
        {
            if (watched)
            {
                Object.FindObjectOfType<PlayerSelctionSystem>().UnlockWithVideo(Constants.selectedIDforVideoAd);
            }
        });
    }
}
