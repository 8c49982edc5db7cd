/*
 * Wraps Appodeal ad calls: a rewarded video is shown and its result logged, and an interstitial or
 * skippable video that does show credits the player.
 */
using AppodealAds.Unity.Api;

public static class MyAppodeal
{
    public static bool showRewardedVideo(int id, string placement)
    {
        bool shown = Appodeal.show(Appodeal.REWARDED_VIDEO, placement);
        MyDebug.Log("Rewarded video " + id + " " + placement + ": " + shown);
        return shown;
    }

    /// <summary>
    /// A shown ad pays the player its interstitial coins.
    /// </summary>
    public static void showInterstitialOrSkippableVideo(string placement)
    {
        // The two type flags are ORed, so either kind of ad may be the one shown.
        if (Appodeal.show(Appodeal.INTERSTITIAL | Appodeal.SKIPPABLE_VIDEO, placement))
        {
            MyPlayer.instance.balance.AddCoinInterstitial();
        }
    }
}
